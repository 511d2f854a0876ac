/*
 * Runs the boot sequence as a chain of steps: Update hands each frame to m_proc, and each Wait or
 * Start method, once stored in m_proc.Func, checks whether login, downloads or asset loads have
 * finished and then stores the next step. On awake it activates the Facebook SDK, sets the server
 * root URL and creates the BootUI. It then either starts a download-only run or loads the get_url,
 * login and basedata scenes and waits for login. After login, the stored tutorial progress picks
 * the intro tutorial, a tutorial resumed after a download, or the normal download that ends by
 * changing to the sim scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using LitJson;
using GlobalDataTable;
using GlobalDefine;
using NoahUnity;

public class BootMain : SingletonBase<BootMain>
{
	private BootUI m_boot_ui;
	private Procedure m_proc;
	/// <summary>
	/// Static so OnSingletonAwake can read it; OnlyDownload or NormalBoot must set it before the
	/// singleton awakes, and WaitLoad resets it to false once a download-only run ends.
	/// </summary>
	private static bool m_is_only_download = false;
	private System.Action m_after_download;

	/// <summary>
	/// Reset to false on each awake and set true by WaitLoad at the end of a download-only run, or
	/// by WaitSimLoad once the sim scene change is requested.
	/// </summary>
	public static bool IsDone = false;

	public void EnableFadeTween()
	{
		m_boot_ui.EnableFadeTween();
	}

	/// <summary>
	/// The callback becomes the next procedure step at once, because DownloadComplete is called
	/// straight away.
	/// </summary>
	private void DownloadStart( System.Action after_download )
	{
		m_after_download = after_download;

		DownloadComplete();
	}


	private void DownloadComplete()
	{
		m_proc.Func = m_after_download;
	}

	void Start()
	{
	}

	void Update()
	{
		m_proc.Execute();
	}

	protected override void OnSingletonAwake()
	{
		// The app is activated at once when the SDK is ready, otherwise from the Init callback.
		if ( Facebook.Unity.FB.IsInitialized )
		{
			Facebook.Unity.FB.ActivateApp();
		}
		else
		{
			Facebook.Unity.FB.Init( delegate(){
				Facebook.Unity.FB.ActivateApp();
				}, null
			);
		}

		// The server root comes from the STUDIO_SERVER environment variable, falling back to a
		// fixed host, with /socialsv/ appended.
		NetworkContext.rootURL = (System.Environment.GetEnvironmentVariable("STUDIO_SERVER") ?? "https://sim-server.example") + "/socialsv/";

		UIManager.BeginGroup( "boot" );
		m_boot_ui = UIManager.Create( "Assets/Resources/Prefabs/Interfaces/Common/boot_ui.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center ).GetComponent<BootUI>();
		UIManager.EndGroup();


		IsDone = false;

		Loading.SetColor(Color.clear);

		//リセットしておく
		SingletonBase<GameWork>.Instance.Clear();

		m_proc = new Procedure();

		// A download-only run skips the login scenes and starts with WaitDownload; otherwise
		// WaitLogin polls until LoginMain reports done.
		if ( m_is_only_download )
		{
			SceneManager.LoadAdditive( "userdata" );
			//ダウンロードのみ
			DownloadStart( WaitDownload );
		}
		else
		{
			m_proc.Func = WaitLogin;

			//サーバーからURLを持ってくる
			SceneManager.LoadAdditive( "get_url" );
			//ログイン
			SceneManager.LoadAdditive( "login" );
			//ベースデータ
			SceneManager.LoadAdditive( "basedata" );
		}
	}

	private void CancelDownload( GameObject go )
	{
		AssetBundleDownload.Instance.Abort();
	}

	/// <summary>
	/// Restores the frame rate that BootUI lowers during downloads, stops the procedure and removes
	/// the boot-time scenes.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		Application.targetFrameRate = 60;

		m_proc.Func = null;
		SceneManager.RemoveScene( "get_url" );
		SceneManager.RemoveScene( "download" );
		SceneManager.RemoveScene( "userdata" );
		SceneManager.RemoveScene( "get_url" );
		SceneManager.RemoveScene( "login" );
		SceneManager.RemoveScene( "basedata" );
		SceneManager.RemoveScene( "in_app_purchase_init" );
	}

	public static void OnlyDownload()
	{
		m_is_only_download = true;
	}

	public static void NormalBoot()
	{
		m_is_only_download = false;
	}

	private void WaitLogin()
	{
		if ( SingletonBase<LoginMain>.Instance.isDone == true )
		{
			SceneManager.LoadAdditive( "in_app_purchase_init" );

			// Func is cleared so WaitLogin does not open the policy dialog again on the next
			// frame; the dialog's reply resumes through MainSequence, and the Android back key
			// asks whether to quit.
			if( SingletonBase<LoginMain>.Instance.isKiyakuRenewed == true ){
				PolicyDialog pd = PolicyDialog.Open(null, delegate(WindowResponse.Reply rep) {
						MainSequence();
					});
				pd.m_window.AndroidBackKeyDelegate = delegate
					{
						ApplicationQuitConfirmDialog.Open();
					};
				
				m_proc.Func = null;
			}
			else{
				MainSequence();
			}

		}
	}

	private void MainSequence()
	{
		// Progress below 15 means the intro is unfinished: 13 or 14 resume after the tutorial
		// download, 2 starts at 3, and any other value starts as stored; 15 or more takes the
		// normal download path.
		if(SingletonBase<LoginMain>.Instance.tutorialData.intro_progress < 15) {
			if(SingletonBase<LoginMain>.Instance.tutorialData.intro_progress > 12) {
				// タグバトルから開始
				GameObject go = SceneManager.LoadAdditive( "download_tutorial" );
				//ダウンロード
				DownloadMain tutorial_download_main = go.GetComponent<DownloadMain>();

				// No step runs while download_tutorial works; its completion delegate destroys
				// that scene object, loads userdata and sets the next step.
				m_proc.Func = null;
				tutorial_download_main.m_complete_delegate = delegate() {
					GameObject.Destroy(go);
					SceneManager.LoadAdditive( "userdata" );
					m_proc.Func = StartTutorialAfterInputNameDownload;
				};
			}
			else{
				//チュートリアルスタート
				TutorialManager.SetProgress_Ingame(0);
				int progress = 0;
				//強制戦闘後はスキップ→ショップへ
				if(SingletonBase<LoginMain>.Instance.tutorialData.intro_progress == 2) {
					progress = SingletonBase<LoginMain>.Instance.tutorialData.intro_progress + 1;
				}
				else {
					progress = SingletonBase<LoginMain>.Instance.tutorialData.intro_progress;
				}
				TutorialManager.BeginTutorial_Intro(progress, SingletonBase<LoginMain>.Instance.tutorialData.tutorial_gacha_hero_data);
				m_proc.Func = WaitTutorial;
			}
		}
		else {
			// On the normal path the server's ingame progress is applied before userdata and
			// download_tutorial load, and StartNormalDownload runs once the tutorial download
			// completes.
			TutorialManager.SetProgress_Ingame(SingletonBase<LoginMain>.Instance.tutorialData.ingame_progress);
			// The debug tutorial page shows this progress and puts it back when it is left.
			if(SingletonBase<DebugTutorial>.Instance != null) SingletonBase<DebugTutorial>.Instance.ingame.server_progress = SingletonBase<LoginMain>.Instance.tutorialData.ingame_progress;

			//ベースデータのダウンロードを開始
			SceneManager.LoadAdditive( "userdata" );
			//フェードアウトしつつデータのダウンロードを待つ
			m_boot_ui.EnableFadeTween();

			GameObject go = SceneManager.LoadAdditive( "download_tutorial" );
			//ダウンロード
			DownloadMain tutorial_download_main = go.GetComponent<DownloadMain>();

			m_proc.Func = null;
			tutorial_download_main.m_complete_delegate = delegate() {
				GameObject.Destroy(go);
				m_proc.Func = StartNormalDownload;
			};
		}
	}

	private void StartTutorialAfterInputNameDownload()
	{
		//ダウンロード
		DownloadStart( WaitTutorialAfterInputName );
	}

	private void StartNormalDownload()
	{
		//ダウンロード
		DownloadStart( WaitDownload );
	}

	private void WaitTutorialAfterInputName()
	{
		if ( AssetBundleDownload.Instance.IsDownload == false && AssetBundleLoad.Instance.IsLoad == false )
		{

			if( SingletonBase<UserDataConnectMain>.Instance == null || SingletonBase<UserDataConnectMain>.Instance.IsCompleted == true)
			{

				//ダウンロード完了
				//アセットバンドルの読み込みへ移る

				//共通ロード開始
				AssetBundleManager.Load( "common_load", null );
				//基本テーブルもともに
				DataTableManager.LoadCommonLoad();

				m_proc.Func = WaitTutorialCommonLoad;
			}
		}
	}

	private void WaitTutorialCommonLoad()
	{
		if ( AssetBundleDownload.Instance.IsDownload == false && AssetBundleLoad.Instance.IsLoad == false && DataTableManager.IsLoading() == false )
		{
			//ロード完了
			SeManager.Initialize();
			BgmManager.Initialize();
			LocalizationManager.LoadAssetBundle();
			//実行
			TutorialManager.SetProgress_Ingame(0);

			// Example: stored progress 13 starts the intro at 14, while 14 starts as is.
			int progress = SingletonBase<LoginMain>.Instance.tutorialData.intro_progress;
			if(progress == 13)
			{
				progress++;
			}

			TutorialManager.BeginTutorial_Intro(progress, SingletonBase<LoginMain>.Instance.tutorialData.tutorial_gacha_hero_data);

			//フェードアウトしつつデータのダウンロードを待つ
			m_boot_ui.EnableFadeTween();
			m_proc.Func = WaitTutorial;
		}
	}

	private void WaitTutorial()
	{
		// The intro path only waits here until some download or load starts, then hands off to
		// WaitTutorialDownload.
		if ( AssetBundleDownload.Instance.IsDownload == true || AssetBundleLoad.Instance.IsLoad == true )
		{
			//ダウンロード開始
			m_proc.Func = WaitTutorialDownload;
		}
	}

	private void WaitTutorialDownload()
	{
	}

	private void WaitDownload()
	{
		// A missing singleton counts as finished, so common_load and the common tables start only
		// when download, load, userdata connection and DownloadMain are each idle or absent.
		if ( AssetBundleDownload.Instance == null || AssetBundleDownload.Instance.IsDownload == false )
		{
			if ( AssetBundleLoad.Instance == null || AssetBundleLoad.Instance.IsLoad == false )
			{
				if ( SingletonBase<UserDataConnectMain>.Instance == null || SingletonBase<UserDataConnectMain>.Instance.IsCompleted == true)
				{
					if ( SingletonBase<DownloadMain>.Instance == null || SingletonBase<DownloadMain>.Instance.isDone == true)
					{

						//ダウンロード完了
						//アセットバンドルの読み込みへ移る

						//共通ロード開始
						AssetBundleManager.Load( "common_load", null );
						//基本テーブルもともに
						DataTableManager.LoadCommonLoad();

						m_proc.Func = WaitLoad;
					}
				}
			}
		}
	}

	private void WaitLoad()
	{
		if ( AssetBundleDownload.Instance.IsDownload == false && AssetBundleLoad.Instance.IsLoad == false && DataTableManager.IsLoading() == false )
		{
			//ロード完了
			SeManager.Initialize();
			BgmManager.Initialize();
			LocalizationManager.LoadAssetBundle();

			// A download-only run stops here without loading the sim scene.
			if ( m_is_only_download != true )
			{
				m_proc.Func = WaitSimLoad;
			}
			else
			{
				m_is_only_download = false;

				IsDone = true;

				m_proc.Func = null;
			}
		}
	}

	private void WaitSimLoad()
	{
		if ( AssetBundleDownload.Instance.IsDownload == false && AssetBundleLoad.Instance.IsLoad == false )
		{
			UIManager.Unmanage( "boot_ui" );
			SceneManager.ChangeScene( "sim", SceneManager.Type.Object );

			// FadeOut is registered for the loaded-scene callback and unregisters itself when
			// called.
			SceneManager.SetLoadedSceneDelegate( m_boot_ui.FadeOut );


			IsDone = true;
			m_proc.Func = null;
		}
	}

	void OnApplicationQuit() 
	{
		// Sends a GAME_EXIT event carrying the current server time.
		GoAnalytics.TrackEvent( "GAME_EXIT", new object[]{ 
			new Dictionary<string,object>{ 
				{"category", "DEFAULT"},
				{"value", TimeManager.ServerTime}
			}
		});
	}
}
