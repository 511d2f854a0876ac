using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// The master data tables (ships, heroes, attacks, texts ...), read from the text assets under
/// Resources/DataTable. A table is named after its row class; rows that are BinaryData are read
/// field by field (count first), the others from a JSON array. Each scene names the tables it needs
/// in DataTable/&lt;scene name&gt; (one row class a line); DataTable/common names those kept for the
/// whole run. A table not loaded yet is read when first asked for; a missing or empty asset gives
/// an empty table.
/// </summary>
public class DataTableManager : MonoBehaviour
{
	public const string TABLE_PATH = "DataTable/";
	public const string COMMON = "common";
	public const string TEXT_TABLE = "text";

	private static DataTableManager s_instance;
	private static Dictionary<Type, Dictionary<IPrimaryKey, object>> m_tables = new Dictionary<Type, Dictionary<IPrimaryKey, object>>();
	private static Dictionary<Type, string> m_table_owner = new Dictionary<Type, string>();		// テーブルを読んだシーン
	private static Dictionary<int, string> m_texts = new Dictionary<int, string>();
	private static bool m_text_loaded = false;
	private static int m_loading = 0;

	public static DataTableManager Instance
	{
		get {
			if (s_instance == null) {
				GameObject go = new GameObject("DataTableManager");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<DataTableManager>();
			}
			return s_instance;
		}
	}

	// 読み込み中か
	public static bool IsLoading()
	{
		return m_loading > 0;
	}

	// 常駐テーブルの読み込み
	public static void LoadCommonLoad()
	{
		Load(COMMON);
	}

	// シーンで使うテーブルの読み込み; 読み込みを始めたら true
	public static bool Load(string scene_name)
	{
		List<Type> types = ReadTableList(scene_name);
		if (types.Count == 0) {
			return false;
		}
		m_loading++;
		Instance.StartCoroutine(LoadTables(scene_name, types));
		return true;
	}

	// シーンで読んだテーブルの解放
	public static void Unload(string scene_name)
	{
		List<Type> types = new List<Type>();
		foreach (KeyValuePair<Type, string> kv in m_table_owner) {
			if (kv.Value == scene_name) {
				types.Add(kv.Key);
			}
		}
		foreach (Type t in types) {
			m_table_owner.Remove(t);
			m_tables.Remove(t);
		}
	}

	// テーブルを持つコンポーネントを外す
	public static void Remove(Component table)
	{
		if (table != null) {
			Destroy(table);
		}
	}

	public static T GetData<T>(long id) where T : class
	{
		object row;
		GetTable(typeof(T)).TryGetValue(new IdKey((int)id), out row);
		return row as T;
	}

	public static Dictionary<IPrimaryKey, object> GetDatas<T>()
	{
		return GetTable(typeof(T));
	}

	// 2つの id で引く (2つ目の id を持つ行)
	public static T GetData<T>(int id, int sub_id) where T : class
	{
		object row;
		GetTable(typeof(T)).TryGetValue(new PairIdKey(id, sub_id), out row);
		return row as T;
	}

	// id と level で引く
	public static T GetLevelData<T>(int id, int level) where T : class
	{
		return GetData<T>(id, level);
	}

	public static string GetText(int id)
	{
		if (!m_text_loaded) {
			m_text_loaded = true;
			AddTexts(LoadText(TEXT_TABLE));
		}
		string text;
		return m_texts.TryGetValue(id, out text) ? text : string.Empty;
	}

	// テキストを加える (行は "id<TAB>テキスト")
	public static List<int> AddTexts(string text)
	{
		List<int> ids = new List<int>();
		using (StringReader sr = new StringReader(text ?? string.Empty)) {
			string line;
			while ((line = sr.ReadLine()) != null) {
				int tab = line.IndexOf('\t');
				int id;
				if (tab > 0 && int.TryParse(line.Substring(0, tab), out id)) {
					m_texts[id] = line.Substring(tab + 1).Replace("\\n", "\n");
					ids.Add(id);
				}
			}
		}
		return ids;
	}

	public static void RemoveTexts(List<int> ids)
	{
		foreach (int id in ids) {
			m_texts.Remove(id);
		}
	}

	// テーブルを文字列から作る
	public static Dictionary<IPrimaryKey, object> ReadTable(Type type, string text)
	{
		Dictionary<IPrimaryKey, object> table = new Dictionary<IPrimaryKey, object>();
		if (string.IsNullOrEmpty(text) || text.Trim().Length == 0) {
			return table;
		}
		if (typeof(BinaryData).IsAssignableFrom(type)) {
			using (StringReader sr = new StringReader(text)) {
				int count = sr.ReadInt32();
				for (int i = 0; i < count; i++) {
					BinaryData row = (BinaryData)Activator.CreateInstance(type);
					row.TextRead(sr);
					table[RowKey(row)] = row;
				}
			}
		} else {
			JsonData rows = JsonMapper.ToObject(text);
			for (int i = 0; i < rows.Count; i++) {
				object row = JsonMapper.ToObject(rows[i].ToJson(), type);
				table[RowKey(row)] = row;
			}
		}
		return table;
	}

	private static Dictionary<IPrimaryKey, object> GetTable(Type type)
	{
		Dictionary<IPrimaryKey, object> table;
		if (!m_tables.TryGetValue(type, out table)) {
			table = ReadTable(type, LoadText(type.Name));
			m_tables[type] = table;
		}
		return table;
	}

	private static IEnumerator LoadTables(string scene_name, List<Type> types)
	{
		try {
			foreach (Type t in types) {
				if (!m_tables.ContainsKey(t)) {
					m_tables[t] = ReadTable(t, LoadText(t.Name));
					m_table_owner[t] = scene_name;
				}
				yield return null;
			}
		} finally {
			m_loading--;
		}
	}

	private static List<Type> ReadTableList(string name)
	{
		List<Type> types = new List<Type>();
		using (StringReader sr = new StringReader(LoadText(name))) {
			string line;
			while ((line = sr.ReadLine()) != null) {
				Type t = typeof(DataTableManager).Assembly.GetType(line.Trim());
				if (t != null) {
					types.Add(t);
				}
			}
		}
		return types;
	}

	private static string LoadText(string name)
	{
		TextAsset asset = Resources.Load(TABLE_PATH + name, typeof(TextAsset)) as TextAsset;
		return asset != null ? asset.text : string.Empty;
	}

	// 行のキー: 2つ目の id (level / sub_id) を持つ行は PairIdKey、他は IdKey
	private static IPrimaryKey RowKey(object row)
	{
		FieldInfo sub = row.GetType().GetField("level") ?? row.GetType().GetField("sub_id");
		if (sub != null && sub.FieldType == typeof(int)) {
			return new PairIdKey(RowId(row), (int)sub.GetValue(row));
		}
		return new IdKey(RowId(row));
	}

	// 行の id: DataTableKey key / IdRecord の IdKey / int id
	private static int RowId(object row)
	{
		Type type = row.GetType();
		FieldInfo f = type.GetField("key", BindingFlags.Instance | BindingFlags.Public);
		if (f != null && f.FieldType == typeof(DataTableKey)) {
			return ((DataTableKey)f.GetValue(row)).id;
		}
		f = type.GetField("m_key", BindingFlags.Instance | BindingFlags.NonPublic);
		if (f != null && f.GetValue(row) is IdKey) {
			return ((IdKey)f.GetValue(row)).id;
		}
		f = type.GetField("id", BindingFlags.Instance | BindingFlags.Public);
		return f != null ? Convert.ToInt32(f.GetValue(row)) : 0;
	}
}
