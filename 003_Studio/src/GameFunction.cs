using UnityEngine;

/// <summary>
/// The game's switches: the player's options (Type), kept in PlayerPrefs so that they hold after
/// a restart, and the functions that the server turns on or off (EnableType), from the
/// SvGameFunctionData of the last user data.
/// </summary>
public class GameFunction
{
	/// <summary>
	/// The player's options, in the order of their on/off buttons in the options window.
	/// </summary>
	public enum Type
	{
		BGM,
		SE,
		PUSH,
		SKIP,
		/// <summary>
		/// On is Japanese, off is English.
		/// </summary>
		LANG,
		RTS_CAMERA,
		AUTO_SKILL,
		MAX
	}

	/// <summary>
	/// Functions that the server enables.
	/// </summary>
	public enum EnableType
	{
		CHAT,
		STORE,
		PVP,
		GA,
		GA_REPLAY,
		GUILD,
		SEND_CHEAT_DATA_GA,
		SEND_CHEAT_DATA_PVP,
		SEND_CHEAT_DATA_QUEST,
		LEAGUE_PVP,
		LEAGUE_GA,
		LEAGUE_SORT_BOTTOM,
	}

	private const string PREFS_KEY = "GameFunction_";

	/// <summary>
	/// Null until the server has sent them; every function is off until then.
	/// </summary>
	private static SvGameFunctionData s_functions = null;

	public static bool IsEnabledFunction(Type type)
	{
		// An option never set is on, but the language: English, which the game runs in (LoginMain).
		return PlayerPrefs.GetInt(PREFS_KEY + type.ToString(), type == Type.LANG ? 0 : 1) != 0;
	}

	public static void SetFunctionEnable(Type type, bool enable)
	{
		PlayerPrefs.SetInt(PREFS_KEY + type.ToString(), enable ? 1 : 0);
	}

	public static bool IsEnabled_BGM()
	{
		return IsEnabledFunction(Type.BGM);
	}

	public static bool IsEnabled_SE()
	{
		return IsEnabledFunction(Type.SE);
	}

	public static bool IsSkipDrama()
	{
		return IsEnabledFunction(Type.SKIP);
	}

	public static void SetGameFunctionData(SvGameFunctionData functions)
	{
		s_functions = functions;
	}

	public static bool IsEnabled(EnableType type)
	{
		if (s_functions == null)
		{
			return false;
		}
		switch (type)
		{
		case EnableType.CHAT:					return s_functions.enable_chat != 0;
		case EnableType.STORE:					return s_functions.enable_store != 0;
		case EnableType.PVP:					return s_functions.enable_pvp != 0;
		case EnableType.GA:						return s_functions.enable_ga != 0;
		case EnableType.GA_REPLAY:				return s_functions.enable_ga_replay != 0;
		case EnableType.GUILD:					return s_functions.enable_guild != 0;
		case EnableType.SEND_CHEAT_DATA_GA:		return s_functions.enable_send_cheat_data_ga != 0;
		case EnableType.SEND_CHEAT_DATA_PVP:	return s_functions.enable_send_cheat_data_pvp != 0;
		case EnableType.SEND_CHEAT_DATA_QUEST:	return s_functions.enable_send_cheat_data_quest != 0;
		case EnableType.LEAGUE_PVP:				return s_functions.enable_league_pvp != 0;
		case EnableType.LEAGUE_GA:				return s_functions.enable_league_ga != 0;
		case EnableType.LEAGUE_SORT_BOTTOM:		return s_functions.enable_sort_ranking_bottom != 0;
		}
		return false;
	}
}
