// Stand-in for the native plugin's SharedPrefs (Android shared preferences): kept in the Unity
// stand-in's PlayerPrefs file.
using UnityEngine;

public static class SharedPrefs
{
	public static bool HasKey(string key)
	{
		return PlayerPrefs.GetString(key, null) != null;
	}

	public static string GetString(string key, string default_value)
	{
		return PlayerPrefs.GetString(key, default_value);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}
}
