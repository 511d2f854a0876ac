// Stand-in for UnityEngine.Application (Unity engine API): the player's folders lie under ./unity_data of the run
// (or the folder in the UNITY_DATA_PATH variable); levels load through Host; OpenURL and Quit are only logged.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Raised by each Debug.Log, LogWarning, LogError and LogException.</summary>
		public static event LogCallback logMessageReceived;

		internal static void RaiseLog(string condition, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null) {
				// The stack trace is always empty here, whereas Unity passes the real one.
				handler(condition, string.Empty, type);
			}
		}

		static string Root
		{
			get {
				string root = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
				return Path.GetFullPath(string.IsNullOrEmpty(root) ? "unity_data" : root);
			}
		}

		static string Folder(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}

		public static string dataPath
		{
			get { return Folder(Path.Combine(Root, "Data")); }
		}

		public static string streamingAssetsPath
		{
			get { return Folder(Path.Combine(Root, "Data", "StreamingAssets")); }
		}

		public static string persistentDataPath
		{
			get { return Folder(Path.Combine(Root, "persistent")); }
		}

		public static bool isPlaying
		{
			// This is always true here, whereas Unity gives false in the editor outside Play mode.
			get { return true; }
		}

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>The language of the machine's culture, Unknown when it names none.</summary>
		public static SystemLanguage systemLanguage
		{
			get {
				string name = CultureInfo.CurrentUICulture.EnglishName.Split(' ', '(')[0];
				return Enum.TryParse(name, out SystemLanguage lang) ? lang : SystemLanguage.Unknown;
			}
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}

		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name)
		{
			Host.LoadLevel(name, false);
		}

		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevelAdditive(string name)
		{
			Host.LoadLevel(name, true);
		}

		[Obsolete("Use SceneManager.LoadSceneAsync")]
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Host.LoadLevel(levelName, false);
		}

		[Obsolete("Use SceneManager.LoadSceneAsync")]
		public static AsyncOperation LoadLevelAsync(int index)
		{
			// The index is passed on as its decimal text in place of a level name, whereas Unity
			// loads the scene at that build index.
			return Host.LoadLevel(index.ToString(), false);
		}

		[Obsolete("Use SceneManager.LoadSceneAsync")]
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return Host.LoadLevel(levelName, true);
		}

		[Obsolete("Use SceneManager.LoadSceneAsync")]
		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			return Host.LoadLevel(index.ToString(), true);
		}
	}
}
