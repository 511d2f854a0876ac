using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads a text table (one "id<TAB>text" line a row, "\n" written as \\n, like the game's text
/// table) into rows keyed by IdKey.
/// </summary>
public static class DataTextLoader
{
	public static Dictionary<IPrimaryKey, object> CreateTextDictionary(string name, string text)
	{
		Dictionary<IPrimaryKey, object> table = new Dictionary<IPrimaryKey, object>();
		using (StringReader sr = new StringReader(text ?? string.Empty)) {
			string line;
			while ((line = sr.ReadLine()) != null) {
				int tab = line.IndexOf('\t');
				int id;
				if (tab > 0 && int.TryParse(line.Substring(0, tab), out id)) {
					table[new IdKey(id)] = line.Substring(tab + 1).Replace("\\n", "\n");
				} else if (line.Trim().Length > 0) {
					UnityEngine.Debug.LogWarning(name + ": not a text row: " + line);
				}
			}
		}
		return table;
	}
}
