using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the queued data that is already in the download folder (or, for redirected data, in
/// the streaming assets): bundles through AssetBundle.LoadFromFile, raw data as bytes. Each
/// AddLoad counts one reference that AssetBundleData.UnloadExec gives back. The boot scene holds
/// the instance.
/// </summary>
public class AssetBundleLoad : SingletonBase<AssetBundleLoad>
{
	List<DownloadData> m_queue = new List<DownloadData>();
	int m_index = 0;
	long m_total_size = 0;
	long m_progress_size = 0;
	bool m_single = false;
	bool m_success = true;
	Action<bool> m_callback = null;

	public bool IsLoad { get; private set; }

	public long TotalSize
	{
		get { return m_total_size; }
	}

	public long GetProgressFileSize()
	{
		return m_progress_size;
	}

	public void AddLoad(DownloadData data)
	{
		if (data == null) {
			return;
		}
		DownloadData target = (data.pack != null) ? data.pack : data;
		target.refcount++;
		AssetBundleData.CheckCache(target);
		if (target.IsReadyToUse || m_queue.Contains(target)) {
			return;
		}
		m_queue.Add(target);
		m_total_size += target.file_size;
	}

	/// <summary>
	/// Loads the queue over the next frames (one file a frame when single); the callback tells
	/// whether every file loaded, once the data that the download loads as it comes has come too.
	/// False, without a callback, when nothing is queued or coming.
	/// </summary>
	public bool LoadStart(Action<bool> callback, bool indicator, bool single)
	{
		if (m_index >= m_queue.Count && !AssetBundleDownload.Instance.IsDownloadToLoad) {
			Clear();
			return false;
		}
		m_callback = callback;
		m_single = single;
		m_success = true;
		IsLoad = true;
		return true;
	}

	public void Abort()
	{
		Clear();
		IsLoad = false;
		m_callback = null;
	}

	void Clear()
	{
		m_queue.Clear();
		m_index = 0;
		m_total_size = 0;
		m_progress_size = 0;
	}

	void Update()
	{
		if (!IsLoad || AssetBundleLoadRoutine.m_is_block) {
			return;
		}
		while (m_index < m_queue.Count) {
			DownloadData data = m_queue[m_index++];
			if (!LoadData(data)) {
				m_success = false;
			}
			m_progress_size += data.file_size;
			if (m_single) {
				break;
			}
		}

		if (m_index >= m_queue.Count && !AssetBundleDownload.Instance.IsDownloadToLoad) {
			IsLoad = false;
			Clear();
			Action<bool> callback = m_callback;
			m_callback = null;
			if (callback != null) {
				callback(m_success);
			}
		}
	}

	/// <summary>
	/// Reads the data's file; false (state LOAD_ERROR) when it is not there.
	/// </summary>
	public static bool LoadData(DownloadData data)
	{
		if (data.IsReadyToUse) {
			data.state = DownloadData.STATE.LOADED;
			return true;
		}
		string root = data.redirect ? Application.streamingAssetsPath + Path.DirectorySeparatorChar : ABD.GetAssetDownloadPath();
		string file = root + AssetBundleDownload.FileName(data);
		if (!File.Exists(file)) {
			data.state = DownloadData.STATE.LOAD_ERROR;
			return false;
		}
		data.state = DownloadData.STATE.LOADING;
		if (string.Compare(data.type, "rawdata") == 0) {
			data.bytes = File.ReadAllBytes(file);
		} else {
			data.asset = AssetBundle.LoadFromFile(file);
		}
		data.state = DownloadData.STATE.LOADED;
		return true;
	}
}
