/*
 * Drives the buttons of the options window's third tab. Awake sets up the SNS button from the bind
 * flag through UpdateGoSSO, then repositions the grid and resets the scroll view so the layout
 * matches the buttons now shown; Start then assigns the remaining click handlers. Most handlers
 * open a dialog, a web view or a scene. The web view handlers build a prefab inside a named
 * UIManager group and clear that same group when the view reports closing. After the SNS login
 * window closes, UpdateGoSSO runs again so the button's label and handler follow the new bind
 * state.
 */
using UnityEngine;

public class OptionContents03 : MonoBehaviour {

	//=========================================================================
	// 変数(SerializeField)
	//=========================================================================
	[SerializeField]
	private UIScrollView m_scroll_view;

	[SerializeField]
	private UIEventListener m_copyright;

	[SerializeField]
	private UIEventListener m_information;

	[SerializeField]
	private UIEventListener m_opening;

	[SerializeField]
	private UIEventListener m_credit;

	[SerializeField]
	private UIEventListener m_help;

	[SerializeField]
	private UIEventListener m_policy;


	[SerializeField]
	private UIEventListener m_transfer_code;

	[SerializeField]
	private UIEventListener m_transfer;


	[SerializeField]
	private UIEventListener m_cache_clear;

	[SerializeField]
	private UIEventListener m_sns_loging;

	[SerializeField]
	private UIEventListener m_privacy_policy;

	[SerializeField]
	private UIEventListener m_eula;


	//=========================================================================
	// デリゲート関数
	//=========================================================================
	public void SetPanelDepth(int depth)
	{

		// OptionWindow passes its own scroll panel depth here each time the tab is shown; with no
		// scroll view assigned the call does nothing.
		if( this.m_scroll_view != null )
		{
			m_scroll_view.panel.depth = depth;
		}
	}

	private void Awake()
	{
		// UpdateGoSSO must run first: it sets the grid's maxPerLine and changes which buttons are
		// active, and Reposition then lays out that final set.
		UpdateGoSSO();

		UIGrid grid = m_scroll_view.GetComponentInChildren< UIGrid >();

		grid.Reposition();
		m_scroll_view.ResetPosition();		
	}

	/// <summary>
	/// Can be called again: onClick is assigned with =, so a second call after a bind change swaps
	/// the login handler for the logout handler instead of stacking both.
	/// </summary>
	private void UpdateGoSSO()
	{
		UIGrid grid = m_scroll_view.GetComponentInChildren< UIGrid >();

		// Of these buttons only the SNS button is left visible; the transfer and transfer-code
		// buttons are turned off.
		m_transfer.gameObject.SetActive( false );
		m_transfer_code.gameObject.SetActive( false );

		m_sns_loging.gameObject.SetActive( true );
		var sns_label = m_sns_loging.GetComponentInChildren< UILabel >();

		// The flag is the string "1" when an account is bound. Any other value, null included,
		// counts as unbound and shows the login label.
		if( net.caldeZa.sellaLin.gossoLoginTool.gossoGameIsBind == "1" )
		{
			sns_label.text = Localization.Get("OPTION_SNS_LOGOUT");
		}
		else
		{
			sns_label.text = Localization.Get("OPTION_SNS_LOGIN");
		}

		// Same flag test as above: a bound account gets the logout confirmation, and an unbound
		// one opens the SNS login window.
		if( net.caldeZa.sellaLin.gossoLoginTool.gossoGameIsBind == "1" )
		{
			m_sns_loging.onClick = OnClickLogout;
		}
		else
		{
			m_sns_loging.onClick = OnClickSNSLogin;
		}

		grid.maxPerLine = 4;
	}

	void Start()
	{
		// Start runs after Awake. The SNS button is left out here because UpdateGoSSO owns its
		// handler.
		m_copyright.onClick = this.OnClickCopyRight;
		m_information.onClick = this.OnClickInformation;
		m_opening.onClick = this.OnClickOpening;
		m_credit.onClick = this.OnClickCredit;
		m_help.onClick = this.OnClickHelp;
	
		m_policy.onClick = this.OnClickPolicy;

		m_transfer_code.onClick = this.OnClickTransferCode;
		m_transfer.onClick = this.OnClickTransfer;

		m_cache_clear.onClick = this.OnClickCacheClear;

		m_eula.onClick = this.OnClickEula;
		m_privacy_policy.onClick = this.OnClickPrivacyPolicy;
	}

	// ----------------------------------------
	// ボタンイベント
	// ----------------------------------------
	private void OnClickInquiry(GameObject go)
	{
		OpenURL( NetworkContext.contactURL );
	}

	private void OnClickCopyRight(GameObject go)
	{
		CopyRightDialog.OpenDialog();
	}

	private void OnClickInformation(GameObject go)
	{
		InfoWindow.Open(null, null);
	}

	private void OnClickOpening(GameObject go)
	{
		SceneManager.ChangeScene( SceneUtil.GetSceneChangeParam( Scene.opening ) );
	}

	private void OnClickCredit(GameObject go)
	{
		// The group name given here must match the one cleared in eventClose, so that closing the
		// credit view removes what was created between BeginGroup and EndGroup; the help, policy,
		// privacy policy and EULA handlers follow the same pattern under their own names.
		UIManager.BeginGroup( "credit" );
		var url = UIManager.Create( "Assets/Resources/Prefabs/Interfaces/Common/credit.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center );
		UIManager.EndGroup();
		var webview = url.GetComponent<CreditWebView>();

		webview.eventClose = delegate()
		{
			UIManager.ClearGroup("credit");
		};
	}

	private void OnClickHelp(GameObject go)
	{
		UIManager.BeginGroup( "help" );
		var url = UIManager.Create( "Assets/Resources/Prefabs/Interfaces/Common/help.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center );
		UIManager.EndGroup();
		var webview = url.GetComponent<HelpWebView>();

		webview.eventClose = delegate()
		{
			UIManager.ClearGroup("help");
		};
	}

	private void OnClickInviteCode(GameObject go)
	{
		string url_key = "sen_no_kaizoku_invite";
		LoginUtil.LoginInfo login_info = new LoginUtil.LoginInfo (string.Empty,1);	
		ConnectBase connector = new ConnectBase ();
		// Requests an invite URL for the platform id of a new LoginInfo and opens it only when the
		// request succeeds; on failure this callback opens nothing.
		connector.Request(AtomAtomInviteRequest.Create( url_key, login_info.platform_id ),
		                  delegate(bool success, ServerWebResponse resp)
						  {
							if( success )
							{
								var response = (AtomAtomInviteResponse)resp;
								OpenURL( response.invite_url );
							}
						  }
		);
	}

	private void OnClickPolicy(GameObject go)
	{
		UIManager.BeginGroup( "policy" );
		var url = UIManager.Create( "Assets/Resources/Prefabs/Interfaces/Common/policy.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center );
		UIManager.EndGroup();
		var webview = url.GetComponent<PolicyWebView>();

		webview.eventClose = delegate()
		{
			UIManager.ClearGroup("policy");
		};
	}

	private void OnClickTransferCode(GameObject go)
	{
		OptionTransfer.Open();
	}

	private void OnClickTransfer(GameObject go)
	{
		// The options content is hidden while the transfer window is up and shown again from its
		// callback, whichever choice was made.
		this.gameObject.SetActive(false);
		DataTransferWindow.Open((bool b) =>
		{
			this.gameObject.SetActive(true);

			// 再ダウンロード引き継ぎを選んだ
			if( b == true )
			{
				// A true result means the re-download transfer was chosen, so a re-download starts
				// after the content is shown again.
				SceneManager.ReDownload();
			}
		});
	}

	private void OnClickCacheClear(GameObject go)
	{
		var dialog_data = new UIDialogData(Localization.Get("OPTION_CACHE_CLEAR"), Localization.Get("OPTION_CACHE_CLEAR_CONFIRM"), DialogBase.Type.YesNo, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"));
		DialogMessage.Open(dialog_data, null,
			delegate(WindowResponse.Reply rep)
			{
				if (rep == WindowResponse.Reply.PositiveInput)
				{
					// The force-delete flag is set before ReDownload, so it is already in place
					// when the re-download starts; choosing No leaves both untouched.
					DownloadMain.forceDelete = true;
					SceneManager.ReDownload();
				}
			}, false);
	}

	private void OnClickSNSLogin(GameObject go)
	{
		// The close callback re-runs UpdateGoSSO, so after a successful bind the button switches
		// to logout.
		OptionSNSLogin.Open( delegate(){
			UpdateGoSSO();	
		} );
	}

	private void OnClickLogout(GameObject go)
	{
		var dialog_data = new UIDialogData( Localization.Get("OPTION_SNS_LOGOUT"), Localization.Get("OPTION_SNS_LOGOUT_CONTENT"), DialogBase.Type.YesNo, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO") );
		dialog_data.alignment = NGUIText.Alignment.Center;
		DialogMessage.Open(dialog_data, null,
						   delegate(WindowResponse.Reply rep)
						   {
							if (rep == WindowResponse.Reply.PositiveInput)
							{
								// Facebook is logged out only when the SDK reports a session.
								// After that, the local account data is deleted, the login system
								// is rebooted, audio is unloaded and the "gosso_Login" scene is
								// loaded.
								if(Facebook.Unity.FB.IsLoggedIn)
								{
									Facebook.Unity.FB.LogOut();
								}
								
								net.caldeZa.sellaLin.gossoLoginTool.DeleteAccountData();
								gossoGameLoginMain.OnReboot();

								BgmManager.Unload();
								SeManager.Unload();
								SceneManager.ChangeScene("gosso_Login");
							}
		}, true);
	}

	private void OnClickPrivacyPolicy(GameObject go)
	{
		UIManager.BeginGroup( "privacyPolicy" );
		var url = UIManager.Create( "Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Common/privacy_policy.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center );
		UIManager.EndGroup();
		var webview = url.GetComponent<PrivacyPolicyWebView>();

		webview.eventClose = delegate()
		{
			UIManager.ClearGroup("privacyPolicy");
		};
	}

	private void OnClickEula(GameObject go)
	{
		UIManager.BeginGroup( "eula" );
		var url = UIManager.Create( "Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Common/eula.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center );
		UIManager.EndGroup();
		var webview = url.GetComponent<EulaWebView>();

		webview.eventClose = delegate()
		{
			UIManager.ClearGroup("eula");
		};
	}

	static private void OpenURL( string url )
	{
		// Null or empty URLs are ignored, so a missing contact or invite URL opens nothing.
		if( string.IsNullOrEmpty( url ) ) return;

		Application.OpenURL( url );
	}


}
