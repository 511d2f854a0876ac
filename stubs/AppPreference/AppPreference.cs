// Stand-in for the native plugin's AppPreference: the settings that the game hands to the native
// side (store licence key, push notification keys, invitation link scheme), kept in memory.
using System.Collections.Generic;

public static class AppPreference
{
	static readonly Dictionary<string, string[]> s_defs = new Dictionary<string, string[]>();

	public static void SetIAPDef(string license_key)
	{
		s_defs["iap"] = new[] { license_key };
	}

	public static void SetPnoteDef(string iv_key, string qs, string user_key, string user_id)
	{
		s_defs["pnote"] = new[] { iv_key, qs, user_key, user_id };
	}

	public static void SetAtomDef(string scheme, string prefs_key, string delimiter)
	{
		s_defs["atom"] = new[] { scheme, prefs_key, delimiter };
	}

	/// <summary>What SetAtomDef gave: the link scheme, the SharedPrefs key, the delimiter.</summary>
	internal static string[] AtomDef => s_defs["atom"];
}
