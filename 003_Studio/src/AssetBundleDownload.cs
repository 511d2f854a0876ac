using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads the queued data from the patch server (ABD.PATCH_SERVER_URL) into the download
/// folder, one file at a time, and records each file's MD5 in VersionAssetBundleFiles.txt so
/// that DownloadData.CheckState finds it current next time. The boot scene holds the instance.
/// </summary>
public class AssetBundleDownload : SingletonBase<AssetBundleDownload>
{
	const string VERSION_FILE = "VersionAssetBundleFiles.txt";

	List<DownloadData> m_queue = new List<DownloadData>();
	// ダウンロード後にロードするデータ
	HashSet<DownloadData> m_load = new HashSet<DownloadData>();
	int m_index = 0;
	long m_total_size = 0;
	long m_progress_size = 0;
	bool m_record = true;
	WWW m_www = null;
	Action<Exception> m_callback = null;

	public bool IsDownload { get; private set; }

	// ロードするデータをまだダウンロード中か (AddDownload の load)
	public bool IsDownloadToLoad
	{
		get { return IsDownload && m_queue.FindIndex(m_index, m_load.Contains) >= 0; }
	}

	// ダウンロード対象があるか
	public bool IsDownloadData
	{
		get { return m_index < m_queue.Count; }
	}

	public long TotalSize
	{
		get { return m_total_size; }
	}

	public long GetProgressFileSize()
	{
		return m_progress_size;
	}

	// 残りのファイル数
	public int GetCurrentCount()
	{
		return m_queue.Count - m_index;
	}

	/// <summary>
	/// Queues the data (its pack when it is in one) if it must be downloaded; false when it is
	/// already here. With load, it is loaded as soon as it has come.
	/// </summary>
	public bool AddDownload(DownloadData data, bool load, Action<DownloadData> dlgt)
	{
		if (data == null) {
			return false;
		}
		DownloadData target = (data.pack != null) ? data.pack : data;
		if (target.state == DownloadData.STATE.UNKNOWN) {
			target.CheckState();
		}
		if (!target.NeedDownload && !target.Downloading) {
			return false;
		}
		if (dlgt != null) {
			target.dlgt += dlgt;
		}
		if (load) {
			m_load.Add(target);
		}
		if (!m_queue.Contains(target)) {
			m_queue.Add(target);
			m_total_size += target.file_size;
		}
		return true;
	}

	public void AddDownloadTag(string tag)
	{
		List<DownloadData> list;
		if (!ABD.TagDictionary.TryGetValue(tag, out list)) {
			return;
		}
		foreach (DownloadData data in list) {
			data.CheckState();
			AddDownload(data, false, null);
		}
	}

	/// <summary>
	/// Starts on the queue; the callback gets null once every file has come, or the exception of
	/// the file that failed. False, without a callback, when nothing is queued.
	/// </summary>
	public bool DownloadStart(Action<Exception> callback, bool indicator, bool record)
	{
		if (!IsDownloadData) {
			return false;
		}
		m_callback = callback;
		m_record = record;
		IsDownload = true;
		return true;
	}

	/// <summary>
	/// Goes on from the file that failed.
	/// </summary>
	public void RetryDownload(Action<Exception> callback)
	{
		m_callback = callback;
		IsDownload = IsDownloadData;
		if (!IsDownload && callback != null) {
			callback(null);
		}
	}

	public void ClearDownload()
	{
		Abort();
		m_queue.Clear();
		m_load.Clear();
		m_index = 0;
		m_total_size = 0;
		m_progress_size = 0;
	}

	public void Abort()
	{
		if (m_www != null) {
			m_www.Dispose();
			m_www = null;
		}
		for (int i = m_index; i < m_queue.Count; i++) {
			if (m_queue[i].Downloading) {
				m_queue[i].state = DownloadData.STATE.NOT_EXISTS;
			}
		}
		IsDownload = false;
		m_callback = null;
	}

	void Update()
	{
		if (!IsDownload) {
			return;
		}
		if (m_www == null) {
			if (!IsDownloadData) {
				Finish(null);
				return;
			}
			DownloadData next = m_queue[m_index];
			next.state = DownloadData.STATE.DOWNLOADING;
			m_www = new WWW(ABD.PATCH_SERVER_URL + FileName(next));
			return;
		}
		if (!m_www.isDone) {
			return;
		}

		DownloadData data = m_queue[m_index];
		WWW www = m_www;
		m_www = null;
		if (www.error != null) {
			data.state = DownloadData.STATE.DL_ERROR;
			Finish(new AssetBundleDownloadException(www.error, AssetBundleDownloadException.ERRORCODE.NETWORK));
			return;
		}
		try {
			string file = ABD.GetAssetDownloadPath() + FileName(data);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, www.bytes);
			if (m_record) {
				// The file's line replaces the one it had: the version check reads the first line of each file.
				string version_file = ABD.GetAssetDownloadPath() + VERSION_FILE;
				List<string> lines = File.Exists(version_file) ? new List<string>(File.ReadAllLines(version_file)) : new List<string>();
				lines.RemoveAll(line => line.StartsWith(data.id + ":"));
				lines.Add(data.id + ":" + data.md5 + ":" + data.revision);
				File.WriteAllLines(version_file, lines);
			}
		} catch (IOException e) {
			data.state = DownloadData.STATE.DL_ERROR;
			Finish(new AssetBundleDownloadException(e.Message, AssetBundleDownloadException.ERRORCODE.FILEIO));
			return;
		}
		ABD.FileMD5[data.id] = data.md5;
		ABD.FileRevision[data.id] = data.revision;
		data.state = DownloadData.STATE.EXISTS;
		data.redirect = false;
		m_progress_size += (data.file_size > 0) ? data.file_size : www.bytes.Length;
		m_index++;

		if (m_load.Contains(data)) {
			data.refcount++;
			AssetBundleLoad.LoadData(data);
		}
		if (data.dlgt != null) {
			System.Action<DownloadData> dlgt = data.dlgt;
			data.dlgt = null;
			dlgt(data);
		}
	}

	void Finish(Exception exception)
	{
		IsDownload = false;
		Action<Exception> callback = m_callback;
		if (exception == null) {
			m_callback = null;
		}
		if (callback != null) {
			callback(exception);
		}
	}

	/// <summary>
	/// The data's file below the patch server and the download folder; bundles carry .unity3d.
	/// </summary>
	public static string FileName(DownloadData data)
	{
		string name = data.path + data.file + "." + data.ext;
		if (string.Compare(data.type, "rawdata") != 0) {
			name += ".unity3d";
		}
		return name;
	}
}
