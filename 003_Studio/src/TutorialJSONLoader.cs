/*
 * Resolves a tutorial name to a .json path under TUTORIAL_JSON_PATH and loads it as a TextAsset;
 * "intro" becomes "Assets/Download/Data/Tutorial/intro.json".
 */
using UnityEngine;

public static class TutorialJSONLoader
{
	private const string TUTORIAL_JSON_PATH = "Assets/Download/Data/Tutorial";

	/// <summary>
	/// jsonファイルを読み込む.
	/// </summary>
	public static TextAsset Load(string json)
	{
		string path = GetSavePath(json);
		Object asset = ResourceLoader.Load (path);
		// A missing asset logs the path and returns null; a loaded asset that is not a TextAsset
		// makes the cast throw.
		if (asset == null)
		{
			Debug.LogError (string.Format("[TutorialJSONLoader]jsonのロードに失敗しました.{0}", path));
			return null;
		}
		return (TextAsset)asset;
	}
	
	public static string GetSavePath(string json)
	{
		return string.Format ("{0}/{1}.json", TUTORIAL_JSON_PATH, json);
	}
}
