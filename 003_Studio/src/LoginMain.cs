/*
 * Runs the startup login against the game server as a step machine. OnSingletonAwake installs
 * RegisterID, Update drives m_Proc every frame, and each step hands control on by assigning
 * m_Proc.Func. With no stored game account, a registration request is sent and its callback saves
 * the new id and moves on to Login; otherwise Login runs directly. CallbackLogin fills the
 * tutorial, terms and helper state and sets isDone. Any failed request keeps its response and
 * routes to Error, whose retry button restarts at RegisterID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net.caldeZa.sellaLin;
using caldeZa.DeviceInfo;

/*
	implement:
		ログイン
		アカウント情報更新
		デバイス情報更新
*/

public class LoginMain : SingletonBase< LoginMain >
{
	bool m_Done;
	/// <summary>
	/// Shared by the registration, login and debug requests; OnSingletonDestroy aborts it if a
	/// request is still in flight.
	/// </summary>
	ConnectBase m_Connector = new ConnectBase();
	Procedure m_Proc = new Procedure();
	ServerWebResponse m_Response;
	
	string account_id;
	bool new_account;
	bool is_kiyaku_renewed;
	TutorialData tutorial_data = new TutorialData();

	LoginUtil.LoginInfo loginInfo;

	
	/// bool ログインが完了したかどうか
	public bool isDone { get{ return m_Done; } }
	
	/// bool 新規アカウントかどうか(true:新規アカウント)
	public bool isNewAccount{ get { return new_account; } }

	/// bool 規約再同意のお知らせを表示すべきかどうか
	public bool isKiyakuRenewed{ get { return is_kiyaku_renewed; } }
	
	/// TutorialData チュートリアル進捗管理データ読み取り
	public TutorialData tutorialData{ get { return tutorial_data; } }

	void Start()
	{
	}

	void Update()
	{
		m_Proc.Execute();
	}

	protected override void OnSingletonAwake()
	{
		// Registration is the entry step; the later steps are chained by assigning m_Proc.Func.
		m_Proc.FuncExec = new Action( RegisterID );
	}


	protected override void OnSingletonDestroy()
	{
		m_Proc = null;

		if ( m_Connector != null && m_Connector.IsConnecting )
		{
			m_Connector.Abort();
		}
		m_Connector = null;

		m_Response = null;
	}


	///############################################################################
	/// アカウント登録
	///############################################################################
	void RegisterID()
	{
		// CommonURLが取得できてない場合はログイン不可
		if ( NetworkContext.commonURL == string.Empty )
		{
			// No request is made and m_Proc.Func is left unchanged.
			return;
		}

		account_id = gossoLoginTool.gossoGameAccount;
		// The id is written to PlayerPrefs even when empty, so a value from an earlier run does
		// not reach LoginPluginsInfoProcCaldeZa.
		PlayerPrefs.SetString( "account_id", this.account_id );
		
		this.new_account = string.IsNullOrEmpty( this.account_id );
		
		if ( new_account )
		{
			this.loginInfo = new LoginUtil.LoginInfo( string.Empty, 1 );	// 初期化時点では未ログイン
			m_Response = null;

			string addr = "EN";

			//Language 
			LocalizationManager.SetLanguage( loginInfo.language );

			m_Connector.Request(
				GameRegistAccountRequest.Create(
					this.loginInfo.uuid, addr
					, loginInfo.platform
					, loginInfo.platform_id
					, loginInfo.device
					, loginInfo.carrier
					, DeviceInfoManager.Instance.GetAll()
				)
			, CallbackRegister, false, true,
				// As for the login below, Error() shows the only dialog.
				(response) => { return true; },
				(response) => { return true; } );

			// Cleared so no step runs while the registration is pending; CallbackRegister sets the
			// next one.
			m_Proc.Func = null;
		}
		else
		{
			m_Proc.Func = new Action( Login );
		}
	}


	///############################################################################
	/// ログイン情報の更新
	///############################################################################
	void Login()
	{
		string noahid_code = string.Empty;

		if ( NoahHandler.Instance && NoahHandler.Instance.enabled == true )
		{
			// library_updateがnullの可能性がある
			// 接続前は動かさない
			if ( !NoahHandler.connected )
			{
				// Returns before m_Proc.Func is cleared, so this step stays in place while the
				// handler is not yet connected.
				return;
			}
	
			NoahUnity.Noah.Instance.SetGUID( this.account_id );
			noahid_code = NoahUnity.Noah.Instance.GetNoahID();
			if ( noahid_code == null ) 
			{
				noahid_code = string.Empty;
			}
		}

		AerogearInitializer.Init( this.account_id );
		
		// Reads the id from PlayerPrefs, which RegisterID or CallbackRegister has just written.
		LoginPluginsInfoProcCaldeZa();

		// GPGSログイン状態再開
		if( PlayerPrefs.GetInt( "GPGS_SingnedIn", 0 ) == 1 )
		{
			GooglePlayGameServiceUtil.SignIn( null );
		}

		// On the existing-account path RegisterID never builds loginInfo, so it is created here.
		if( null == this.loginInfo )
		{
			this.loginInfo = new LoginUtil.LoginInfo( string.Empty, 1 );	// 初期化時点では未ログイン
		}
		m_Response = null;

		//Language 
		LocalizationManager.SetLanguage( this.loginInfo.language );

		// The same timestamp is sent as a field and used to build the login token, so both refer
		// to one instant.
		long server_time = TimeManager.CurrentTime;

		m_Connector.Request(
				GameLoginGameAccountRequest.Create(	
					gossoLoginTool.gossoGameAccount, this.loginInfo.uuid, this.loginInfo.hash
					, "EN"
					, this.loginInfo.platform
					, this.loginInfo.device
					, this.loginInfo.carrier
					, this.loginInfo.platform_id
					, noahid_code
					, gossoLoginTool.gossoUserAccount
					, server_time
					, gossoGameLoginMain.GetLoginToken( server_time.ToString() ) 
				)
			, CallbackLogin, false, true,
				(response) =>
				{
					return true;
				},
				(response) =>
				{
					return true;
				}
			);

		m_Proc.Func = null;
	}


	///############################################################################
	/// エラー表示
	///############################################################################
	void Error()
	{
		if ( m_Response != null )
		{
			NetworkExceptionDialog.Request(
				NetworkExceptionDialog.CALLER_ID.WEBACCESS_FATAL,
				m_Response.exception,
				() =>
				{
					// Retry restarts the whole chain at RegisterID, including the common URL
					// check.
					m_Proc.Func = new Action( RegisterID );
				},
				Localization.Get( "ERROR_BUTTON_RETRY" )
			);
		}
		
		// Cleared right after requesting the dialog so it is not requested again on the next
		// frame; only the retry button resumes.
		m_Proc.Func = null;
	}
	
	
	void CallbackRegister( bool success, ServerWebResponse response )
	{
		if ( success )
		{
			GameRegistAccountResponse gameRegistAccountResponse = response as GameRegistAccountResponse;

			// The server-issued id replaces the empty one, and the stored hash is reset for the
			// new account.
			this.account_id = gameRegistAccountResponse.account_id;
			PlayerPrefs.SetString( "account_hash", string.Empty );
			PlayerPrefs.SetString( "account_id", this.account_id );

			GoAnalytics.TrackEvent( "REGISTER", new object[]{ new Dictionary<string, object> 
				{ 
					{ "category", "ACCOUNT"},
					{ "value", TimeManager.ServerTime}
				} } );

			m_Proc.Func = new Action( Login );
		}
		else
		{
			m_Response = response;
			m_Proc.Func = new Action( Error );
		}
	}


	void CallbackLogin( bool success, ServerWebResponse response )
	{
		if ( success )
		{
			GameLoginGameAccountResponse gameLoginResponse = response as GameLoginGameAccountResponse;
			
			TimeManager.ServerTime = gameLoginResponse.server_time;

			// Clearing Func ends the procedure; isDone reads true from here on.
			m_Proc.Func = null;
			m_Done = true;

			long tutorial_progress = gameLoginResponse.ingame_tutorial;	// 0111_報酬フラグに置き換わったので、今までのチュートリアルの進捗とは別のものになっている

			// チュートリアル読み込み
			tutorial_data.ingame_progress = tutorial_progress;
			tutorial_data.intro_progress = gameLoginResponse.intro_tutorial;
			tutorial_data.tutorial_gacha_hero_data = null;
			// Example: kiyaku_consent 0 sets isKiyakuRenewed true, while 1 leaves it false.
			this.is_kiyaku_renewed = ( gameLoginResponse.kiyaku_consent == 0 );	//returnが1の場合は最新の利用規約に同意している。
			

			//お助け情報の設定
			HelpedInfo.SetBorrowedNum( gameLoginResponse.borrowed_num );
			HelpedInfo.SetItemRewardList( gameLoginResponse.item_reward_list );
			
			PlayerPrefs.SetString("LOGIN_TIME", System.DateTime.Now.ToString());
			
			// 集計処理
			GoAnalytics.TrackEvent( "GAME_LAUNCH", new object[]{ new Dictionary<string, object> 
				{ 
					{ "category", "DEFAULT"},
					{ "value", TimeManager.ServerTime}
				} } );
			const string oldAppVersion = "1.0.8.3";
			string app_identifier = "net.caldeza.games.warpirates";
			StartCoroutine(GoAnalytics.SetAdWordsTrack(oldAppVersion, app_identifier));

			if ( gossoGameLoginMain.localAccount == true )
			{
				gossoLoginTool.LoginLogAsync(
					( bool gossoSuccess, ServerResponse goSSOresponse ) =>
					{
						return;
					}
					, true );
			}
		}
		else
		{
			m_Response = response;
			m_Proc.Func = new Action( Error );
		}
	}
	

	void Debug_TryInitUserData( int fact_intro_progress, int debug_intro_progress )
	{
		// Runs only when the real intro progress is at most 12 and the debug value is above 12;
		// for example, 10 and 15 runs, while 13 and 15 does not.
		if ( fact_intro_progress <= 12 && 12 < debug_intro_progress )
		{
			m_Done = false;
			string username = PlayerPrefs.GetString( "account_id" );


			// 使われそうな文字列を排除
			string[] not_usable_strings =
				new string[]
				{
					"CON",
					"CUL",
					"CUM",
					"DOQ",
					"DQN",
					"FUC",
					"FUD",
					"FUK",
					"FUQ",
					"GAY",
					"GM",
					"JAP",
					"JEW",
					"JIZ",
					"JUD",
					"KKK",
					"LSD",
					"PEE",
					"PMP",
					"PMS",
					"POO",
					"PUD",
					"S3X",
					"SEX",
					"SGN",
					"SHT",
					"SM",
					"VAG",
					"WEE",
					"WOG",
					"WOP",
					"XXX",
					"080",
					"090",
					"4SS",
					"A55",
				};
			// Substrings are removed in list order, so a removal can join pieces into an entry
			// already checked: "CSEXON" loses "SEX" and keeps the resulting "CON".
			foreach ( string s in not_usable_strings )
			{
				if ( username.IndexOf( s ) > -1 )
				{
					username = username.Replace( s, string.Empty );
				}
			}
			if ( username.Length == 0 )
			{
				// After this the name has at least one character, so the length check below always
				// passes.
				username = "test";
			}
			
			int binary_length = username.Length;
			const int max = 10;
			// Keeps at most 10 characters; for example, a 14-character id becomes its first 10.
			binary_length = Mathf.Clamp( binary_length, 0, max );
			if ( 0 < binary_length )
			{
				username = username.Substring( 0, binary_length );

				m_Connector.Request(
					GameInputUserNameRequest.Create( username )
				, ( bool success, ServerWebResponse resp ) =>
				{
					// Set on any response, success or not, so isDone does not stay false.
					m_Done = true;
				} );
			}
		}
	}	
	
	void Debug_IngameTutorial()
	{
		// isDone reads false until the server answers the tutorial request made with 0.
		m_Done = false;
		
		m_Connector.Request(
			DbgDbgUserIngameTutorialRequest.Create( 0 ),
			( success, resp ) =>
			{
				m_Done = true;
			}
		);
	}
	
	
	//分析ツールにユーザIDを設定
	void LoginPluginsInfoProcCaldeZa()
	{
		// The local name hides the field; the value comes from PlayerPrefs, and an empty id leaves
		// the analytics user unset.
		string account_id = PlayerPrefs.GetString(
				"account_id" );
		if( String.IsNullOrEmpty( account_id ) )
		{
			return;
		}

		GoAnalytics.SetUserID( account_id );
	}

}
