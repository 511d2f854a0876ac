using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Index of the downloadable data: AssetBundleData reads the patch server's file list into the
/// main pack (Pack) and the other packs (PackDictionary); the local versions come from
/// VersionAssetBundleFiles.txt in the download folder. The get_url scene sets PATCH_SERVER_URL.
/// </summary>
public static class ABD
{
	// パッチサーバーの URL (get_url で受け取る)
	public static string PATCH_SERVER_URL = string.Empty;

	// パッチサーバーのファイルリスト名 (拡張子 .dat)
	public const string DOWNLOAD_TEXT_FILE = "AssetBundleFiles";

	public static int MajorVer;
	public static int MinorVer;
	public static int RevisionVer;

	public static PackData Pack = new PackData();
	public static Dictionary<string, PackData> PackDictionary = new Dictionary<string, PackData>();

	// 取得済みファイルの id ごとの MD5 とリビジョン
	public static Dictionary<string, string> FileMD5 = new Dictionary<string, string>();
	public static Dictionary<string, int> FileRevision = new Dictionary<string, int>();

	public static List<DownloadData> Data
	{
		get { return Pack.data_list; }
	}

	public static Dictionary<string, DownloadData> DataDictionary
	{
		get { return Pack.data_dic; }
	}

	public static Dictionary<string, List<DownloadData>> DirectoryDictionary
	{
		get { return Pack.directory_dic; }
	}

	public static Dictionary<string, List<DownloadData>> CategoryDictionary
	{
		get { return Pack.category_dic; }
	}

	public static Dictionary<string, List<DownloadData>> TagDictionary
	{
		get { return Pack.tag_dic; }
	}

	public static string GetAssetDownloadPath()
	{
		return Application.persistentDataPath + "/";
	}

	public static string GetFileLoadPath()
	{
		return GetAssetDownloadPath();
	}

	public static string GetWWWDataPath()
	{
		return "file://" + GetAssetDownloadPath();
	}

	/// <summary>
	/// The data listed under that path (path + file + "." + ext) in the main pack or another pack,
	/// or null.
	/// </summary>
	public static DownloadData GetDataFullPath(string file)
	{
		DownloadData data;
		if (file == null) {
			return null;
		}
		if (Pack.data_dic.TryGetValue(file, out data)) {
			return data;
		}
		foreach (PackData pack in PackDictionary.Values) {
			if (pack.data_dic.TryGetValue(file, out data)) {
				return data;
			}
		}
		return null;
	}

	public static bool IsDataExist(string file)
	{
		return GetDataFullPath(file) != null;
	}

	public static void Clear()
	{
		Pack.Clear();
		PackDictionary.Clear();
		FileMD5.Clear();
		FileRevision.Clear();
		MajorVer = 0;
		MinorVer = 0;
		RevisionVer = 0;
	}
}
