/*
 * Runs the asset download flow as a state machine: Update executes whichever step m_Proc.Func
 * holds, and each step or callback moves it to the next one. The flow fetches download details,
 * checks each entry's state, registers the tags in download_tag, then starts the download with or
 * without asking the player, and finally sets isDone and calls m_complete_delegate. Errors switch
 * to an idle error step and show a network dialog, and its retry button, where offered, resumes
 * the flow. Awake reads a URL scheme flag that forces a cache delete and keeps the screen awake
 * until the singleton is destroyed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DownloadMain : SingletonBase< DownloadMain > {
    const float RETRY_TIMER = 5.0f;
    const long	SPEED_WIFI = 10 * 1024 * 1024;	// 10Mbps
    const long	SPEED_3G = 3 * 1024 * 1024;		// 3Mbps

    /// <summary>
    /// Holds the current step. Update calls it every frame, so steps that only wait are empty
    /// methods.
    /// </summary>
    Procedure	m_Proc = new Procedure();
    ConnectBase	m_Connector = new ConnectBase();

    public bool	isDone { get { return m_Done; } }

    public bool	isTutorialDownload { get { return m_is_tutorial_download; } }

    bool		m_Done = false;

    bool		m_retry = false;

    bool m_temp_no_more = false;


    public string[]		download_tag;

    public bool			m_is_tutorial_download;
    public bool			m_call_from_option = false;
    public bool			m_ignore_check_status = false;

    /// <summary>
    /// Holds the start time while the details load, and the elapsed seconds once they finish.
    /// </summary>
    public static float	minDownloadTime = 0.0f;
    public static bool forceDelete = false;		//!< URLスキームを利用した強制削除要求

    public System.Action m_complete_delegate;	// 完了時に呼びます
    public System.Action m_start_delegate;	    // DL開始時に呼びます

    int m_sleep_timeout;

    void Start () {
    }

    void Update () {
		m_Proc.Execute();
    }

    /// <summary>
    /// The launch URL is read from PlayerPrefs and the key is deleted at once, so a cache-clear
    /// request applies to one launch only.
    /// </summary>
    protected override void OnSingletonAwake() {
		// URL スキーム起動か？
		string scheme = PlayerPrefs.GetString( "URL_SCHEME" );
        string scheme_ptr = "sen-no-kaizoku.util://";

		// forceDelete is set only when the text left after removing the scheme prefix is exactly
		// CACHE_CLEAR.
		if( scheme.StartsWith( scheme_ptr ) && scheme.Replace( scheme_ptr, string.Empty ) == "CACHE_CLEAR" ) {
			forceDelete = true;
		}
		PlayerPrefs.DeleteKey( "URL_SCHEME" );

		// スリープ時間を記憶して保持しない設定にする
        m_sleep_timeout = Screen.sleepTimeout;
        // The previous timeout is saved so that OnSingletonDestroy can restore it; the device
        // stays awake during the flow.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The flow begins on the next Update.
        m_Proc.Func = InitDownloadText;
    }

    protected override void OnSingletonDestroy() {
		// スリープ時間を戻す
        Screen.sleepTimeout = m_sleep_timeout;

        m_Proc = null;
        // Any request still running is aborted before the connector is dropped.
        if( m_Connector != null && m_Connector.IsConnecting ) {
            m_Connector.Abort();
        }
        m_Connector = null;
    }

    /// <summary>
    /// Coroutine that switches to func after wait seconds.
    /// </summary>
    IEnumerator ChangeFuncTimer( System.Action func, float wait ) {
        yield return new WaitForSeconds( wait );
        m_Proc.Func = func;
    }

    void CallbackCompleteAssetBundle() {
        // Turns the stored start time into elapsed seconds; for example, a start of 12.0 and a
        // finish of 15.5 give 3.5.
        minDownloadTime = Time.time - minDownloadTime;

        m_Proc.Func = CheckContentsStatus;
    }

    void CallbackErrorAssetBundle( Exception exception ) {
        // ネットワークエラーの通知
        m_Proc.Func = DownloadError;

        var io = (exception as System.IO.IOException);
        var dl = (exception as AssetBundleDownloadException);
        // File I/O failures get a dialog without a retry button, and a plain IOException is first
        // wrapped as a FILEIO download exception. Any other error offers a retry that restarts
        // from InitDownloadText.
        if( io != null || (dl != null && dl.errorCode == AssetBundleDownloadException.ERRORCODE.FILEIO) ) {
            if( io != null ) { exception = new AssetBundleDownloadException( io.Message, AssetBundleDownloadException.ERRORCODE.FILEIO ); }
            NetworkExceptionDialog.Request( NetworkExceptionDialog.CALLER_ID.DLMAIN_TEXT, exception );
        } else {
            NetworkExceptionDialog.Request(
                NetworkExceptionDialog.CALLER_ID.DLMAIN_TEXT,
                exception,
                () => {
                    m_Proc.Func = InitDownloadText;
                },
                Localization.Get( "ERROR_BUTTON_RETRY" ));
        }
    }

    void InitDownloadText() {
		// オプションから呼ばれた場合は詳細を取得せずコンテンツの状態を表示する
		if( m_call_from_option ) {
			m_Proc.Func = CheckContentsStatus;
			return;
		}

		if( m_ignore_check_status ) {
			m_Proc.Func = InitDownloadContents;
			return;
		}

		// ここで詳細を取得
		AssetBundleData.Instance.Clear();

		if( forceDelete ) {
			AssetBundleData.Instance.DeleteFolder();
			// Cleared right away so the forced delete happens once.
			forceDelete = false;
		}
        minDownloadTime = Time.time;
       	AssetBundleData.Instance.StartSequence( CallbackCompleteAssetBundle, CallbackErrorAssetBundle );
        m_Proc.Func = WaitDownloadText;
    }

    void WaitDownloadText() {
        // 詳細を表示して（確認用）OK待ち
    }

    void CheckContentsStatus() {
		// すべてのダウンロード対象の状態を調べる
		foreach( DownloadData data in ABD.Data ) {
			// Null entries are skipped.
			if( data == null ) {
				continue;
			}

			data.CheckState();
		}
		m_Proc.Func = InitDownloadContents;
    }

    /// <summary>
    /// Picks the largest unit the size reaches and shows one decimal: 1,572,864 bytes gives 1.5MB
    /// and 512 bytes gives 0.5KB.
    /// </summary>
    public static string ConvertFileSize( float size ) {
		string str = string.Empty;
        if( size >= 1024 * 1024 * 1024 ) {
            float sizeG = size / ( 1024 * 1024 * 1024 );
            str = sizeG.ToString( "0.0" ) + "GB";
        }
        else if( size >= 1024 * 1024 ) {
            float sizeM = size / ( 1024 * 1024 );
            str = sizeM.ToString( "0.0" ) + "MB";
        }
        else {
            str = ( size / 1024 ).ToString( "0.0" ) + "KB";
        }

		return str;
    }

    /// <summary>
    /// Estimates minutes by treating bps / 10 as bytes per second, dividing by 60 and adding 1. For
    /// 62,914,560 bytes with SPEED_WIFI, bps / 10 is 1,048,576, which gives 60 seconds, then 1
    /// minute, plus 1 = 2. A size of 0 still gives 1.
    /// </summary>
    public static int DownloadMin( long size, long bps ) {
        return (int)( size / ( bps / 10 ) / 60 ) + 1;
    }

	void InitDownloadContents() {
		// ダウンロードコンテンツのリストを設定
		for( int i = 0; i < download_tag.Length; i++ ) {
			AssetBundleDownload.Instance.AddDownloadTag( download_tag[ i ] );
		}

		// ダウンロード対象があるなら、ダイアログを開く
		if( AssetBundleDownload.Instance.IsDownloadData ) {
			if( m_retry == false ) {
				// ダウンロード対象の合計サイズを取得
				var size = AssetBundleDownload.Instance.TotalSize;

				if( m_is_tutorial_download || m_call_from_option ) {
					StartConfirm( size );
				} else {
					if( PlayerPrefs.GetInt( "DOWNLOAD_CONFIRM_NO_MORE", 0 ) == 0 ) {
						// ダウンロード時間を算出する
						var size_text = string.Format( Localization.Get( "DOWNLOAD_CONFIRM" ),
							ConvertFileSize( size ),
							DownloadMin( size, SPEED_WIFI ),
							DownloadMin( size, SPEED_3G )
						);

						// ダウンロードの確認を出す
						var dialogdata = new UIDialogData(
							Localization.Get( "DOWNLOAD_CONFIRM_CAPTION" ),
							size_text,
							DialogBase.Type.NoYes,
							Localization.Get( "DOWNLOAD_LATER" ),
							Localization.Get( "DOWNLOAD_START_NOW" )
						);
						var dialog = CheckBoxDialog.Open( dialogdata, null,
							delegate (WindowResponse.Reply rep){
								// Ok and Cancel both cancel; any other reply starts the download.
								if( rep == WindowResponse.Reply.Ok || rep == WindowResponse.Reply.Cancel ) {
									DownloadCancel();
								} else {
									StartDownload();
								}
							},
							delegate (bool b){
								// Stores the flag that the check above reads on later runs.
								PlayerPrefs.SetInt( "DOWNLOAD_CONFIRM_NO_MORE", b ? 1 : 0 );
							},
							Localization.Get( "DOWNLOAD_START_NO_MORE" ),
							false
						);
						// The back key acts like the close button.
						dialog.m_window.AndroidBackKeyDelegate = delegate () {
							dialog.m_window.SendMessage( "OnClickClose", dialog.gameObject, SendMessageOptions.DontRequireReceiver );
						};
					} else {
						// When the player has turned the confirm off, the pending download
						// starts without asking.
						StartDownload();
					}
				}
			} else {
				StartDownload();
			}
			// The step then idles until the download or dialog callback moves it on.
			m_retry = false;
			m_Proc.Func = WaitDownloadContents;
		} 
		// オプション画面から呼ばれている場合はOKで終了させる
		else if( m_call_from_option ) {
			var text = Localization.Get( "DOWNLOAD_NO_DATA" );
			var dialogdata = new UIDialogData(
				Localization.Get( "DOWNLOAD_CONFIRM_CAPTION" ),
				text,
				DialogBase.Type.Confirm,
				Localization.Get( "DIALOG_BUTTON_OK" )
			);
			DialogMessage.Open( dialogdata, null,
				delegate (WindowResponse.Reply rep){
					DownloadCancel();
				},
				false
			);
			m_Proc.Func = WaitDownloadContents;
		} else {
			// With nothing to download and no option call, the flow finishes at once.
			DownloadCancel();
		}
	}

	/// <summary>
	/// Drops any queued download but still calls m_start_delegate, so callers get the start
	/// notification whether or not anything downloads. The next Update completes the flow.
	/// </summary>
	void DownloadCancel() {
		AssetBundleDownload.Instance.ClearDownload();

		if(m_start_delegate != null) {
			m_start_delegate();
		}
		m_Proc.Func = DownloadComplete;
	}

    void StartConfirm( long size ) {
		// ダウンロード確認ダイアログの文章
		var text = string.Format(
			Localization.Get( "DOWNLOAD_CONFIRM_START" ),
            ConvertFileSize( size ),
            DownloadMin( size, SPEED_WIFI ),
            DownloadMin( size, SPEED_3G )
		);

		// ダウンロードの確認を出す
		var dialogdata = new UIDialogData(
			Localization.Get( "DOWNLOAD_CONFIRM_CAPTION" ),
            text,
			m_is_tutorial_download ? DialogBase.Type.Confirm : DialogBase.Type.NoYes,
			Localization.Get( "DOWNLOAD_START" ),
			Localization.Get("DOWNLOAD_LATER")
		);
		var dialog = DialogMessage.Open( dialogdata, null,
			delegate (WindowResponse.Reply rep){
				if( rep == WindowResponse.Reply.Ok ) {
					StartDownload();
				} else {
					DownloadCancel();
				}
			},
			false
		);

		if( m_is_tutorial_download ) {//チュートリアルの時は退路を断つ
			// The back key opens the quit confirmation instead of closing the dialog.
			dialog.m_window.AndroidBackKeyDelegate = delegate (){
				ApplicationQuitConfirmDialog.Open();
			};
		}
	}

	void StartDownload() {
		AssetBundleDownload.Instance.DownloadStart( CallbackDownload, false, true );


		if(m_start_delegate != null) {
			m_start_delegate();
		}
	}

	void CallbackDownload( Exception exception ) {
		// Success completes the flow on the next Update. I/O failures show a dialog without retry.
		// Other failures mark a download exception for retry and offer a button that resumes the
		// download with this same callback.
		if( exception == null ) {
			// ダウンロードが完了したので、初期化処理に進む
			m_Proc.Func = DownloadComplete;
		} else {
			// ネットワークエラーの通知
			m_Proc.Func = DownloadError;

			var dl = (exception as AssetBundleDownloadException);
			var io = (exception as System.IO.IOException);
			if( io != null || (dl != null && dl.errorCode == AssetBundleDownloadException.ERRORCODE.FILEIO) ) {
				if( io != null ) {
					exception = new AssetBundleDownloadException( io.Message, AssetBundleDownloadException.ERRORCODE.FILEIO );
				}
				NetworkExceptionDialog.Request( NetworkExceptionDialog.CALLER_ID.ABMGR_DL, exception );
			} else {
				// リトライフラグを立てる
				if( dl != null ) {
					dl.retry = true;
				}
				NetworkExceptionDialog.Request(
					NetworkExceptionDialog.CALLER_ID.ABMGR_DL,
					exception,
					delegate () {
						AssetBundleDownload.Instance.RetryDownload( CallbackDownload );
					},
					Localization.Get( "ERROR_BUTTON_RETRY" )
				);
			}
		}
    }

    void WaitDownloadContents() {
        // ダウンロードが終わるのを待つ、ダウンロード中表示
    }

    void DownloadComplete() {
        m_Done = true;
        // Clearing the step stops Update from running anything further before the completion
        // delegate is called.
        m_Proc.Func = null;

        if( m_complete_delegate != null ) {
            m_complete_delegate();
        }
    }

    /// <summary>
    /// Idle step while the error dialog is shown; the dialog's buttons move the flow on.
    /// </summary>
    void DownloadError() {
        // ボタンを表示して、開くかアプリを終了するかさせる
    }
}
