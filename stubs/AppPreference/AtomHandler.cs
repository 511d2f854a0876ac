// Stand-in for the invitation SDK's AtomHandler: the native side reads the link the app was opened
// with and stores it for the game in SharedPrefs, under the key and delimiter that SetAtomDef gave.
// No link arrives on this machine unless a test's own call sets StandInLink.
public static class AtomHandler
{
	/// <summary>The link the app is opened with next; only a test sets it. An analysis takes it.</summary>
	public static string StandInLink { get; set; }

	/// <summary>Stores the link the app was opened with, if any, at once.</summary>
	public static bool AnalyzeCustomScheme()
	{
		if (StandInLink == null) {
			return true;
		}
		string key = AppPreference.AtomDef[1], stored = SharedPrefs.GetString(key, null);
		SharedPrefs.SetString(key, stored == null ? StandInLink : stored + AppPreference.AtomDef[2] + StandInLink);
		StandInLink = null;
		return true;
	}

	/// <summary>The analysis ends at once.</summary>
	public static bool IsReady()
	{
		return true;
	}
}
