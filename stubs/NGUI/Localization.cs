// Stand-in for NGUI's Localization (NGUI widget kit): a key -> per-language value table loaded from CSV ("KEY,<lang>,<lang>..." header row).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string[] mLanguages = new string[0];
	static Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
	static int mLanguageIndex = 0;
	static string mLanguage;

	/// <summary>The selected language: one of the CSV header's language names.</summary>
	public static string language
	{
		get { return mLanguage; }
		set
		{
			mLanguage = value;
			int index = System.Array.IndexOf(mLanguages, value);
			if (index >= 0) mLanguageIndex = index;
		}
	}

	/// <summary>Loads the table; rows are merged into what is already loaded.</summary>
	public static bool LoadCSV(TextAsset asset)
	{
		if (asset == null || asset.text == null) return false;
		List<List<string>> rows = ReadCSV(asset.text);
		if (rows.Count == 0 || rows[0].Count < 2) return false;

		List<string> header = rows[0];
		mLanguages = header.GetRange(1, header.Count - 1).ToArray();
		int index = mLanguage != null ? System.Array.IndexOf(mLanguages, mLanguage) : -1;
		mLanguageIndex = index >= 0 ? index : 0;

		for (int i = 1; i < rows.Count; ++i)
		{
			List<string> row = rows[i];
			if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
			string[] values = new string[mLanguages.Length];
			for (int j = 0; j < values.Length; ++j) values[j] = j + 1 < row.Count ? row[j + 1] : "";
			mDictionary[row[0]] = values;
		}
		return true;
	}

	/// <summary>The key's value in the selected language, or the key itself when it is missing.</summary>
	public static string Get(string key)
	{
		string[] vals;
		if (key != null && mDictionary.TryGetValue(key, out vals) && mLanguageIndex < vals.Length) return vals[mLanguageIndex];
		return key;
	}

	/// <summary>Splits CSV text into rows of fields; quoted fields may hold commas, newlines and doubled quotes.</summary>
	static List<List<string>> ReadCSV(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); ++i; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Length = 0; }
			else if (c == '\r') { }
			else if (c == '\n')
			{
				row.Add(field.ToString());
				field.Length = 0;
				rows.Add(row);
				row = new List<string>();
			}
			else field.Append(c);
		}
		if (field.Length > 0 || row.Count > 0)
		{
			row.Add(field.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
