/*
 * Shows a window that binds the current game account to a Facebook identity. A button click
 * registers callbacks on the GoOpenID singleton, initialises or logs into Facebook, and asks the
 * server whether the Facebook user id can be bound. A reply of 1 leads to a bind request, and a
 * reply of 3 leads to an offer to switch accounts. Server replies are not handled inside their
 * callbacks: each one stores its work in the static action, which Update runs on a later frame.
 * Touch is locked while a request is out and unlocked when its stored action runs.
 */
using UnityEngine;

using Facebook.Unity;
using LitJson;

using Consts;

public class OptionSNSLogin : WindowContentBase {
	private enum BindResult
	{
		SUCCESS 					= 0,
		USER_NOT_EXIST				= -1,
		GAME_NOT_EXIST				= -1,
		USER_ACCOUNT_ALREADY_BIND	= -2,
		NO_GAME_DATA				= -3,
		BIND_OTHER_USER				= -4,
		FAIL						= -3,
	}

	/// <summary>
	/// These mirror the codes of the check reply; CAN_BIND and OPENID_ALREADY_BIND are the 1 and 3
	/// that SendCheckOpenID branches on.
	/// </summary>
	private enum CheckOpenIDResult
	{
		GAME_NOT_EXIST				= -1,
		CAN_BIND					= 1,
		NO_GAME_DATA				= 2,
		OPENID_ALREADY_BIND			= 3,
	}

	[SerializeField]
	UIEventListener		m_btn_main;

	[SerializeField]
	UILabel				m_lb_hint;

	System.Action	m_OnClose = null;

	// for call back
	static System.Action action = null;


	/// <summary>
	/// The comma-separated Facebook permissions requested at login.
	/// </summary>
	private string m_FB_permission = "public_profile,email,user_friends";

	private void Update()
	{
		base.Update();

		// action is static, so every instance of this window shares it; whichever instance updates
		// first runs a pending reply, and each stored delegate sets the field back to null itself.
		if( action != null )
		{
			action();
		}
	}

	protected override void OnOpend()
	{	
		base.OnOpend();
	}

	protected override void OnClosed()
	{
		base.OnClosed();

		DestroyWindow();

		// Runs after the window is destroyed, and at most once per Open, because the field is
		// cleared after the call.
		if( m_OnClose != null )
		{
			m_OnClose();
			m_OnClose = null;
		}
	}

	public override void Close()
	{
		base.Close();
	}

	public override void DestroyWindow()
	{
		base.DestroyWindow();
	}

	void Set()
	{
		this.SetTitle(Localization.Get("OPTION_SNS_LOGIN"));

		m_btn_main.onClick = this.OnClickFBBind;

		m_lb_hint.text = Localization.Get("OPTION_SNS_BIND_HINT");
	}

	// -------------------------------------------
	#region event
	void OnClickFBBind(GameObject go)
	{
		// Registers two callbacks before any Facebook call. The first calls FBLogin. The second
		// forces touch unlock and, if a Facebook session now exists, sends the current user id to
		// the server check.
		SingletonBase< GoOpenID >.Instance.SetCallback ( delegate()
		{
			FBLogin();
		},
		delegate( object result )
		{	
			Debug.Log( result );
			UIManager.ForceUnlockTouch();

			if( Facebook.Unity.FB.IsLoggedIn )
			{
				SendCheckOpenID ( AccessToken.CurrentAccessToken.UserId, "facebook" );
			}
		},
		null
		);
		
		// Before the SDK is initialised, only Init is called here; FBLogin, which the first
		// callback above also calls, runs directly only once the SDK is initialised.
		if( !Facebook.Unity.FB.IsInitialized )
		{
			SingletonBase< GoOpenID >.Instance.Init (OPENID_TYPE.FaceBook );
		}
		else
		{
			FBLogin();
		}
	}

	void FBLogin()
	{
		if( !Facebook.Unity.FB.IsLoggedIn )
		{
			// Touch stays locked during login; the second callback registered in OnClickFBBind
			// releases it with ForceUnlockTouch.
			UIManager.LockTouch();
			SingletonBase< GoOpenID >.Instance.Login (OPENID_TYPE.FaceBook, m_FB_permission );
		}
		else
		{
			SendCheckOpenID (AccessToken.CurrentAccessToken.UserId, "facebook" );
		}
	}

	void SendCheckOpenID( string openID, string thirdPlatform )
	{
		UIManager.LockTouch();

		SystemFunction.ShowIndicator(true, Spinner.Msg.Connecting);

		net.caldeZa.sellaLin.gossoLoginTool.CheckOpenIdAsync( openID,
																		  thirdPlatform,
																		  delegate( bool success, net.caldeZa.sellaLin.ServerResponse response )
																		  {
																				// The reply callback only stores a delegate in
																				// action. Update runs it later, so the indicator,
																				// touch and dialog changes happen in this
																				// component's frame update.
																				action = delegate()
																				{
																					// Cleared first: the bind sent below sets its own reply's action, which may come before this one ends.
																					action = null;
																					SystemFunction.ShowIndicator(false, Spinner.Msg.Connecting);	
																					
																					UIManager.UnlockTouch();
																					if( success )
																					{
																						gossoGameLoginMain.goSSOServerResponse prms = new gossoGameLoginMain.goSSOServerResponse( response.response );

																						//ret.value
																						//1 新規連携
																						//2 ゲームアカウント無し
																						//3 gossoにすでに連係あり
																						//-1 別端末判定

																						if( prms.ret_value == 1 )
																						{																																
																							// Reply 1 means the id can be bound, so a bind
																							// request follows; touch was unlocked just above,
																							// and SendBind locks it again.
																							SendBind( openID, thirdPlatform );
																						}
																						else if( prms.ret_value == 3 )
																						{
																							// Reply 3 means the id is already bound, so this
																							// window closes and SwitchProc offers to reset and
																							// return to the login scene.
																							Close();																						
																							SwitchProc( true );
																						}																						
																						else
																						{
																							// Any other reply, such as 2 or -1, shows the
																							// server's message in a confirmation dialog and
																							// keeps the window open.
																							DialogMessage.Open(new UIDialogData("OPTION_SNS_LOGIN", prms.msg, DialogBase.Type.Confirm, "DIALOG_BUTTON_OK", string.Empty ), null, null, true);
																						}
																					}
																					// エラー
																					else
																					{
																						// On transport failure, a retry dialog appears only
																						// when the status is not Success.
																						this.WebRequestCheck( response.status, "SendCheckOpenID" );
																					}
																				};																				
																			} 
		,true
		);
	}


	/// <summary>
	/// Webresopnse のエラー文章表示
	/// </summary>
	/// <returns>false なら以降処理をmessageの中断</returns>
	/// <param name="exception">Web exception status.</param>
	/// <param name="methodName">Method name.</param>
	private bool WebRequestCheck(System.Net.WebExceptionStatus exception, string methodName )
	{
		// Returns true only for Success; any other status opens a system dialog with a retry
		// button and returns false.
		if (exception != System.Net.WebExceptionStatus.Success )
		{
			SystemDialog.Open( gossoGameLoginMain.GetWebErroeMessage( exception ), null ,null , null, Localization.Get("ERROR_BUTTON_RETRY"), null, null, false);
			return false;
		}

		return true;
	}


	void SendBind( string openID, string thirdPlatform )
	{
		UIManager.LockTouch();

		SystemFunction.ShowIndicator(true, Spinner.Msg.Connecting);

		net.caldeZa.sellaLin.gossoLoginTool.BindOpenIdAsync( openID,
		                                                              thirdPlatform,
		                                                              delegate( bool success, net.caldeZa.sellaLin.ServerResponse response )
		                                                              {
			// Same deferral as in SendCheckOpenID. Here action is cleared only at the end, since
			// this delegate stores no new action.
			action = delegate(){
				
				SystemFunction.ShowIndicator(false, Spinner.Msg.Connecting);
				
				UIManager.UnlockTouch();
				
				if( success )
				{
					gossoGameLoginMain.goSSOServerResponse prms = new gossoGameLoginMain.goSSOServerResponse( response.response );
					
					// ret.value
					// 0 成功
					// -1 ゲームアカウント無い
					// -2 すでにほかのユーザーで連係あり
					// -3 サーバーエラー 
					// -4 インストールに使用したdeviceIDが一致しない
					
					if( prms.ret_value != 0 )
					{
						DialogMessage.Open(new UIDialogData("OPTION_SNS_LOGIN", prms.msg, DialogBase.Type.Confirm, "DIALOG_BUTTON_OK", string.Empty ), null, null, true);
					}
					else
					{					
						// The bind flag is set before Close, so a close callback such as
						// OptionContents03's UpdateGoSSO already reads "1" and shows logout.
						net.caldeZa.sellaLin.gossoLoginTool.gossoGameIsBind = "1";

						Close ();
						DialogMessage.Open(new UIDialogData("OPTION_SNS_LOGIN", "OPTION_SNS_BIND_SUCCESS", DialogBase.Type.Confirm, "DIALOG_BUTTON_OK", string.Empty ), null, null, true);
					}
				}
				// エラー
				else
				{
					this.WebRequestCheck( response.status, "SendBind" );
				}
				
				action = null;
			};
		} 
		,true
		);
	}


	void SwitchProc( bool loginFlow )
	{
		// ログインフローかポップアップのメッセージ出しわけ
		var form_text = Localization.Get( loginFlow ? "OPTION_SNS_BIND_SWTICH" : "OPTION_SNS_SWITCH_CONFIRM" );

		// loginFlow picks the message key. On Yes, the dialog runs the same reset as the options
		// logout: Facebook logout if logged in, account data deletion, reboot, audio unload and
		// the login scene.
		var dialog_data = new UIDialogData(Localization.Get("OPTION_SNS_SWITCH_ACCOUNT"), form_text, DialogBase.Type.NoYes, Localization.Get("DIALOG_BUTTON_YES"), "DIALOG_BUTTON_NO");

		DialogMessage.Open(dialog_data, null,
		                   delegate(WindowResponse.Reply rep)
		                   {
							if (rep == WindowResponse.Reply.PositiveInput)
							{								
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
						   }, false);
	}
	#endregion 

	#region static
	public static OptionSNSLogin Open(System.Action closed)
	{
		// Creates the window from its prefab, wires it with Set, stores the close callback and
		// then opens it, so the returned window is already open.
		var wnd = WindowBase.Create< OptionSNSLogin>("Assets/Resources/Caldeza/WarPirates/Prefab/option_sns_login.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center );
		wnd.Set();

		wnd.m_OnClose = closed;
		wnd.Open();
		return wnd;
	}

	#endregion
}
