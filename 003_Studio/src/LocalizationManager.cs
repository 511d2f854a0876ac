/*
 * Sets the active localization language from a game language number, and loads the localization
 * CSV from a downloaded text asset.
 */
using System;
using UnityEngine;

public static class LocalizationManager
{
	public static void SetLanguage(int gamedef_language)
	{
		string languageText = string.Empty;
		switch (gamedef_language)
		{
		case 0:
			languageText = "JA";
			break;
		case 1:
			languageText = "EN";
			break;
		}
		Localization.language = languageText;
	}

	public static void LoadAssetBundle()
	{
		UnityEngine.Object obj = ResourceLoader.Load("Assets/Download/Data/Localization_AssetBundle.txt");
		// The as cast yields null when the loaded asset is not a TextAsset.
		TextAsset ta = obj as TextAsset;
		Localization.LoadCSV(ta);
	}
}
