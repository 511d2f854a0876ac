// Stand-in for UnityEngine.PlayerPrefs (Unity engine API): int, float and string values kept in
// persistentDataPath/PlayerPrefs.txt, written at each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;

		/// <summary>
		/// Unity keeps these values in the platform's own store, such as the registry on Windows,
		/// not in a text file under persistentDataPath.
		/// </summary>
		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		// One line a key: type letter, tab, escaped key, tab, escaped value.
		static Dictionary<string, object> Values
		{
			get {
				if (s_values != null) {
					return s_values;
				}
				s_values = new Dictionary<string, object>();
				if (File.Exists(FilePath)) {
					foreach (string line in File.ReadAllLines(FilePath)) {
						string[] p = line.Split('\t');
						if (p.Length != 3) {
							continue;
						}
						string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
						s_values[key] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
					}
				}
				return s_values;
			}
		}

		static void Write()
		{
			File.WriteAllLines(FilePath, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Each change here rewrites the whole file at once. Unity instead writes to disk only
			// on PlayerPrefs.Save or when the application quits.
			Write();
		}

		internal static void Reset()
		{
			s_values = null;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) {
				Write();
			}
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}
	}
}
