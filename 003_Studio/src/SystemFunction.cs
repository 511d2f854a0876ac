using UnityEngine;

/// <summary>
/// Saved settings (PlayerPrefs; the Local ones kept apart for each account) and the
/// connecting/loading indicator, shown while any caller has asked for it.
/// </summary>
public class SystemFunction
{
	static int s_indicator_count = 0;

	public static void SaveInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static int LoadInt(string key, int default_value = 0)
	{
		return PlayerPrefs.GetInt(key, default_value);
	}

	public static void SaveString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static string LoadString(string key, string default_value = "")
	{
		return PlayerPrefs.GetString(key, default_value);
	}

	public static void SaveLocalInt(string key, int value)
	{
		SaveInt(LocalKey(key), value);
	}

	public static int LoadLocalInt(string key, int default_value = 0)
	{
		return LoadInt(LocalKey(key), default_value);
	}

	// アカウントごとのキー
	static string LocalKey(string key)
	{
		return PlayerPrefs.GetString("account_id") + "_" + key;
	}

	/// <summary>
	/// Each show must be matched by a hide; the indicator stays while any show is open.
	/// </summary>
	public static void ShowIndicator(bool show, Spinner.Msg msg)
	{
		if (show) {
			s_indicator_count++;
			Spinner.Activate(msg);
		} else if (s_indicator_count > 0) {
			s_indicator_count--;
			if (s_indicator_count == 0) {
				Spinner.Deactivate();
			}
		}
	}

	public static void ClearIndicator()
	{
		s_indicator_count = 0;
		Spinner.Deactivate();
	}
}
