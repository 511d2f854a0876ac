/*
 * Drives asset-bundle downloading as a state machine: Update calls m_Proc.Execute every frame, and
 * each state moves on by assigning the next method to m_Proc.Func. Start enters
 * BackgroundDownloadStateCheck, which waits for the managers and user data to settle, then either
 * starts downloading or destroys the object. Other states fetch text data, refresh content state,
 * show size and time confirmations, and route results to DownloadComplete or DownloadError. Screen
 * sleep is disabled while the object lives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackGroundDownload : SingletonBase< BackGroundDownload >
{
	private Procedure	m_Proc = new Procedure();
	private ConnectBase m_Connector = new ConnectBase();
	private const float RETRY_TIMER = 5.0f;
	/// <summary>
	/// Rates handed to DownloadMin, which divides them by 10 before use: 10 MiB and 3 MiB.
	/// </summary>
	private const long SPEED_WIFI = 10L * 1024L * 1024L;
	private const long SPEED_3G = 3L * 1024L * 1024L;
	private bool m_Done;
	private bool m_retry;
	private bool m_temp_no_more;
	public string[] download_tag;
	public bool m_is_tutorial_download;
	public bool m_call_from_option;
	public bool m_ignore_check_status;
	/// <summary>
	/// Set to Time.time when the text sequence starts, and overwritten with the elapsed seconds
	/// when it completes.
	/// </summary>
	public static float minDownloadTime = 0.0f;
	/// <summary>
	/// Raised by a CACHE_CLEAR URL scheme at wake-up. InitDownloadText consumes it once and then
	/// deletes the bundle folder.
	/// </summary>
	public static bool forceDelete;
	public System.Action m_complete_delegate;
	public System.Action m_start_delegate;
	
	private int m_sleep_timeout;

	//================================================
	// public methord
	//================================================
	public bool isDone{ get{ return m_Done; }}
	public bool isTutorialDownload { get {return m_is_tutorial_download;}}
	
	//================================================
	// override
	//================================================
	void Start()
	{
		this.m_Proc.Func = this.BackgroundDownloadStateCheck;
		
	}
	
	void Update()
	{
		//コルーチンの実行
		this.m_Proc.Execute();
	}

	protected override void OnSingletonAwake()
	{
		string scheme = PlayerPrefs.GetString("URL_SCHEME");
		string prefix = "sen-no-kaizoku.util://";
		// Only the prefix followed by exactly CACHE_CLEAR matches; for example, a scheme ending in
		// CACHE_CLEAR_ALL leaves forceDelete false.
		if(scheme.StartsWith(prefix) && scheme.Replace(prefix,String.Empty) == "CACHE_CLEAR"){
			forceDelete = true;
		}
        PlayerPrefs.DeleteKey("URL_SCHEME");
		m_sleep_timeout = Screen.sleepTimeout;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	//================================================
	// method
	//================================================
	void BackgroundDownloadStateCheck ()
	{

		// Nothing changes until both managers are idle and user data is missing or completed.
		if(AssetBundleDownload.Instance.IsDownload == false && AssetBundleLoad.Instance.IsLoad == false)
		{
			if(SingletonBase<UserDataConnectMain>.Instance == null
			   || SingletonBase<UserDataConnectMain>.Instance.IsCompleted){
				for(int i = 0; i < download_tag.Length; ++ i) {
					AssetBundleDownload.Instance.AddDownloadTag(download_tag[i]);
				}
				if(AssetBundleDownload.Instance.IsDownloadData) {
					PlayerPrefs.SetString("BackgroundDownloadState","NeedDownload");
				}
				else {
					PlayerPrefs.SetString("BackgroundDownloadState","DownloadClear");
				}
					
				if(PlayerPrefs.GetString("BackgroundDownloadState")  == "NeedDownload")
				{
					Debug.Log("NeedDownload");					
					StartDownload();
				}
				else if(PlayerPrefs.GetString("BackgroundDownloadState")  == "DownloadClear")
				{
					// With nothing to fetch, the object destroys itself without setting m_Done or
					// calling m_complete_delegate.
					Debug.Log("DownloadClear");
					
					//ゴミ掃除
					Destroy(this.gameObject);
				}
				else
				{
					Debug.Log("Cnat Find BackgroundDownloadState player Prefab");
				}
			}
		}
	}

	protected override void OnSingletonDestroy()
	{
		Screen.sleepTimeout = m_sleep_timeout;
		
		this.m_Proc = null;

		if(m_Connector != null && m_Connector.IsConnecting){
			m_Connector.Abort();
		}
		this.m_Connector = null;
	}
	
	IEnumerator ChangeFuncTimer(System.Action func, float wait)
	{
		yield return new WaitForSeconds(wait);
		m_Proc.Func = func;
	}
	
	void CallbackCompleteAssetBundle()
	{
		// For example, a sequence started at Time.time 12.0 and finishing at 15.5 leaves
		// minDownloadTime at 3.5.
		minDownloadTime = Time.time - minDownloadTime;
		m_Proc.Func = CheckContentsStatus;
	}
	
	void CallbackErrorAssetBundle(System.Exception exception)
	{
		m_Proc.Func = DownloadError;
		
		System.IO.IOException io = exception as System.IO.IOException;
		AssetBundleDownloadException abex = exception as AssetBundleDownloadException;
		
		// File I/O failures, raw or FILEIO-coded, are shown as a FILEIO
		// AssetBundleDownloadException with no retry action. Any other error gets a retry button
		// that returns to InitDownloadText.
		if(io != null || (abex != null && abex.errorCode == AssetBundleDownloadException.ERRORCODE.FILEIO)){
			if(io != null){
				exception = new AssetBundleDownloadException(io.Message, AssetBundleDownloadException.ERRORCODE.FILEIO);
			}
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.DLMAIN_TEXT, exception, null, null);
		}else{
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.DLMAIN_TEXT, exception, 
			() => m_Proc.Func = InitDownloadText, Localization.Get("ERROR_BUTTON_RETRY"));
		}
	}
	
	/// <summary>
	/// From options, goes straight to content checks; with m_ignore_check_status, straight to
	/// InitDownloadContents. Otherwise it resets AssetBundleData, runs its sequence and waits for
	/// that sequence's callbacks.
	/// </summary>
	void InitDownloadText(){
		if(m_call_from_option){
			m_Proc.Func = CheckContentsStatus;
		}
		else if (m_ignore_check_status)
		{
			m_Proc.Func = InitDownloadContents;
		}
		else
		{
			AssetBundleData.Instance.Clear();
			if(forceDelete){
				AssetBundleData.Instance.DeleteFolder();
				PlayerPrefs.SetInt("DOWNLOAD_CONFIRM_NO_MORE", 0);
				forceDelete = false;
			}
			
			minDownloadTime = Time.time;
			AssetBundleData.Instance.StartSequence(CallbackCompleteAssetBundle, CallbackErrorAssetBundle);
			m_Proc.Func = WaitDownloadText;
		}
	}

	void WaitDownloadText(){
	}
		
	void CheckContentsStatus(){
		// Null entries are skipped; each other entry refreshes its state before contents are
		// queued.
		foreach(DownloadData d in ABD.Data){
			if (d == null)
			{
				continue;
			}
			d.CheckState();
		}
		m_Proc.Func = InitDownloadContents;
	}
	
	/// <summary>
	/// Uses binary thresholds and one decimal: 1572864 gives 1.5MB, and anything under 1 MiB is
	/// shown in KB, so 512 gives 0.5KB.
	/// </summary>
	public static string ConvertFileSize(float size){
		string ret = string.Empty;
		if(size >= 1024 * 1024 * 1024.0f){
			float fsize = size / (1024 * 1024 * 1024.0f);
			ret = fsize.ToString("0.0") + "GB";
		}else if(size >= 1024 * 1024.0f){
			float fsize = size / (1024 * 1024.0f);
			ret = fsize.ToString("0.0") + "MB";
		}else{
			float fsize = size / 1024.0f;
			ret = fsize.ToString("0.0") + "KB";
		}
		return ret;
	}
	
	/// <summary>
	/// Each division truncates and 1 is added. For 30 MiB at SPEED_3G: 31457280 / 314572 = 100,
	/// then / 60 = 1, then + 1 = 2. At SPEED_WIFI: 30 / 60 = 0, then + 1 = 1. A bps below 10 makes
	/// the divisor 0 and throws.
	/// </summary>
	public static int DownloadMin(long size, long bps){
		return ((int)(size / (bps/10) / 60)) + 1;
	}
	
	void InitDownloadContents(){
		for(int i = 0; i < download_tag.Length; ++ i) {
			AssetBundleDownload.Instance.AddDownloadTag(download_tag[i]);
		}
		if(AssetBundleDownload.Instance.IsDownloadData){
			if(m_retry){
				// リトライ
				StartDownload();
			}else{
				long size = AssetBundleDownload.Instance.TotalSize;
				// Tutorial and option entries always confirm through StartConfirm; the no-more
				// setting applies only to the remaining path.
				if(m_is_tutorial_download){
					StartConfirm(size);
				}else if(m_call_from_option){
					StartConfirm(size);
				}else{
					// Once the player ticks "no more", this path downloads without asking.
					if(PlayerPrefs.GetInt("DOWNLOAD_CONFIRM_NO_MORE", 0) == 0){
						string caption = string.Format(Localization.Get("DOWNLOAD_CONFIRM"), ConvertFileSize(size), 
						                               DownloadMin(size, SPEED_WIFI), DownloadMin(size, SPEED_3G));
						UIDialogData data = new UIDialogData(Localization.Get("DOWNLOAD_CONFIRM_CAPTION"),
						                                     caption, DialogBase.Type.NoYes, Localization.Get("DOWNLOAD_LATER"), Localization.Get("DOWNLOAD_START_NOW"));
						CheckBoxDialog dialog = CheckBoxDialog.Open(data, null, 
						(WindowResponse.Reply rep) => 
						{
							// No or Cancel postpones through DownloadCancel; any other reply
							// starts the download.
							if(rep == WindowResponse.Reply.No || rep == WindowResponse.Reply.Cancel){
								this.DownloadCancel();
								return;
							}
							StartDownload();
						}, 
						(bool b) => {
							// The checkbox writes the flag as it changes, whichever button later
							// closes the dialog.
							PlayerPrefs.SetInt("DOWNLOAD_CONFIRM_NO_MORE", b ? 1 : 0);
						}, 
						Localization.Get("DOWNLOAD_START_NO_MORE"),	false, UIAnchor.Side.Center,
                        PANEL_TYPE.UI_DIALOG,true);
						
						dialog.m_window.AndroidBackKeyDelegate = () => {
							dialog.m_window.SendMessage("OnClickClose", dialog.gameObject, SendMessageOptions.DontRequireReceiver);
						};
						
						
						
					}else{
						StartDownload();
					}
				}
			}
			m_retry = false;
			m_Proc.Func = WaitDownloadContents;
		}else if(m_call_from_option){
			// 未処理でここに来ることはない
			string caption = Localization.Get("DOWNLOAD_NO_DATA");
			UIDialogData data = new UIDialogData(Localization.Get("DOWNLOAD_CONFIRM_CAPTION"),
			                                     caption, DialogBase.Type.Confirm, Localization.Get("DIALOG_BUTTON_OK"), string.Empty);
			DialogMessage.Open(data, null, (WindowResponse.Reply rep) => { 
				DownloadCancel();
			}, false, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG, true);
			m_Proc.Func = WaitDownloadContents;
		}else{
			DownloadCancel();
		}
	}
	
	/// <summary>
	/// Fires m_start_delegate just as a real start does, then finishes via DownloadComplete, so
	/// m_complete_delegate also runs.
	/// </summary>
	void DownloadCancel(){
		AssetBundleDownload.Instance.ClearDownload();
		if(m_start_delegate != null){
			m_start_delegate();
		}
		m_Proc.Func = DownloadComplete;
	}
	
	void StartConfirm(long size){
		string caption = string.Format(Localization.Get("DOWNLOAD_CONFIRM_START"), ConvertFileSize(size), 
		                               DownloadMin(size, SPEED_WIFI), DownloadMin(size, SPEED_3G));
		UIDialogData data = new UIDialogData(Localization.Get("DOWNLOAD_CONFIRM_CAPTION"),
		                                     caption, m_is_tutorial_download ?DialogBase.Type.No : DialogBase.Type.NoYes, 
			Localization.Get("DOWNLOAD_START"), Localization.Get("DOWNLOAD_LATER"));
		// Here Reply.No starts the download and any other reply cancels; the tutorial uses a
		// dialog of type No.
		DialogBase dialog = DialogMessage.Open(data, null, (WindowResponse.Reply rep) => 
		{
			if(rep == WindowResponse.Reply.No)
			{
				this.StartDownload();
			}
			else
			{
				this.DownloadCancel();
			}
		}, false, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG, true);
		if(m_is_tutorial_download){
			dialog.m_window.AndroidBackKeyDelegate = () => {
				ApplicationQuitConfirmDialog.Open();
			};
		}
	}
	
	void StartDownload(){
		AssetBundleDownload.Instance.DownloadStart(CallbackDownload, true, true);
		// The spinner is hidden and m_start_delegate fired as soon as the request is made; the
		// result arrives through CallbackDownload.
		Spinner.Deactivate();
		if(m_start_delegate != null){
			m_start_delegate();
		}
	}
	
	void CallbackDownload(System.Exception exception){
		if(exception == null){
			m_Proc.Func = DownloadComplete;
		}else{
			m_Proc.Func = DownloadError;
			
			AssetBundleDownloadException abex = exception as AssetBundleDownloadException;
			System.IO.IOException io = exception as System.IO.IOException;
			// As with the text sequence, I/O failures get no retry. Other failures mark abex.retry
			// and offer RetryDownload, which reports back here, so the cycle can repeat.
			if(io != null || (abex != null && abex.errorCode == AssetBundleDownloadException.ERRORCODE.FILEIO)){
				if(io != null){
					exception = new AssetBundleDownloadException(io.Message, AssetBundleDownloadException.ERRORCODE.FILEIO);
				}
				NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.ABMGR_DL, exception, null, null);
			}else{
				if(abex != null){
					abex.retry = true;
				}
				NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.ABMGR_DL, exception, 
				() => 
				{
					AssetBundleDownload.Instance.RetryDownload(CallbackDownload);
				}, Localization.Get("ERROR_BUTTON_RETRY"));
			}
		}
	}
	
	void WaitDownloadContents(){
	}
	
	void DownloadComplete(){
		// m_Done is set and the state cleared before the delegate runs, so the delegate sees
		// isDone true.
		m_Done = true;
		m_Proc.Func = null;
		
		if(m_complete_delegate != null){
			m_complete_delegate();
		}
		
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Idle; only an error dialog's retry action sets a new state.
	/// </summary>
	void DownloadError(){
	}
}
