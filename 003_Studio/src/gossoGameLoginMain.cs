/*
 * Runs the login screen: it builds the login panel when the singleton wakes, wires its buttons,
 * and takes the player through a guest path (device check, then register or log in) or a Facebook
 * path (GoOpenID login, then an open-ID login). Each gossoLoginTool callback only stores a closure
 * in the static m_action slot, which Update runs once. Replies are parsed by goSSOServerResponse.
 * CheckServerResponseValue either saves the returned accounts and loads the boot scene, or shows
 * the server message. Network failures go through WebState and ShowDialog, whose retry button runs
 * a given action or reloads the login scene.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Net;
using net.caldeZa.sellaLin;
using caldeza;
using caldeZa;
using caldeZa.DeviceInfo;
using Facebook.Unity;
using LitJson;

public class gossoGameLoginMain : SingletonBase<gossoGameLoginMain>
{
	/// <summary>
	/// Parsed form of one server JSON reply. Any missing key falls back to a default: ret_value -1,
	/// msg and both accounts empty, and is_bind and new_account "0".
	/// </summary>
	public struct goSSOServerResponse
	{

		public goSSOServerResponse(string response) 
		{
			JsonData jsonData = JsonMapper.ToObject(response);
			IDictionary idic = (IDictionary)jsonData;
			// A reply with no ret_value gives -1, which equals Error_Game_Data.
			// GuestCheckDeviceInfo then passes it to CheckServerResponseValue, and the dialog
			// shows an empty message followed by "(-1)".
			ret_value = idic.Contains ("ret_value") ? (int)jsonData ["ret_value"]: -1;
			msg = idic.Contains ("msg") ? (string)jsonData ["msg"] : string.Empty;
			user_account = idic.Contains ("user_account") ? (string)jsonData ["user_account"] : string.Empty;
			game_account = idic.Contains ("game_account") ? (string)jsonData ["game_account"] : string.Empty;
			// is_bind and new_account are kept as strings, so they are compared as text such as
			// "1" rather than as numbers.
			is_bind = idic.Contains("is_bind") ? (string)jsonData["is_bind"] : "0";
			new_account = idic.Contains ("new_account") ? (string)jsonData ["new_account"] : "0";
		}

		public int ret_value;
		public string msg;
		public string user_account;
		public string game_account;
		public string is_bind;
		public string new_account;
	}

	//遊戲名稱
	const string GameName = "WP";

	//語系
	const string Language = "EN";

	private string response = string.Empty;

	/// <summary>
	/// Asset path handed to UIManager.Create in OnSingletonAwake to build the login panel.
	/// </summary>
	string UI_Path = "Assets/Resources/Caldeza/WarPirates/Prefab/gosso/gosso_Login_ui.prefab";

	/// <summary>
	/// Set when GuestCheckDeviceInfo reuses a saved game account. While it is true, a failed URL
	/// fetch in GetgossoUrl shows no error dialog.
	/// </summary>
	public static bool localAccount = false;

	private static bool switchAccount = false;

	private static bool createNewID = false;

	/// <summary>
	/// Static so the static helpers and reply handlers can reach the panel. OnSingletonDestroy sets
	/// it back to null.
	/// </summary>
	static gossoGameLoginUI gossoGameLoginUI;

	/// <summary>
	/// Counts presses of the permission dialog's YES choice, starting at 1. Whenever it is a
	/// multiple of 3 the alternate permission text is shown; for example, after two presses it
	/// reaches 3.
	/// </summary>
	private int clickPermissionCount = 1;

	public gossoGameLoginMain() {

	}

	/// <summary>
	/// Relies on gossoGameLoginUI having already been created by OnSingletonAwake. The debug button
	/// is always hidden here.
	/// </summary>
	void Start() {
		//初始化各個註冊
		gossoGameLoginUI.Play_btn.onClick.Add (new EventDelegate (GuestCheckDeviceInfo));
		gossoGameLoginUI.PlayDisable_btn.onClick.Add (new EventDelegate(DialogReadPhoneState));
		gossoGameLoginUI.FB_btn.onClick.Add (new EventDelegate (FBInit));
		gossoGameLoginUI.Help_btn.onClick.Add (new EventDelegate (ShowHelpMenu));

		gossoGameLoginUI.Debug_btn.gameObject.SetActive(false);
		Debug.Log ("gossoUserAccount : " + gossoLoginTool.gossoUserAccount);
		Debug.Log ("gossoGameAccount : " + gossoLoginTool.gossoGameAccount);
		Debug.Log ("gossoGameIsBind : " + gossoLoginTool.gossoGameIsBind);
	}

	/// <summary>
	/// Runs whichever reply handler a request callback last stored. The handler nulls m_action
	/// itself, so it fires only once.
	/// </summary>
	void Update () {
		if (m_action != null) {
			m_action ();
		}
	}

	/// <summary>
	/// Each time the app regains focus, the Android permission state is reloaded. "0" swaps Play
	/// for the disabled button; otherwise device info is sent to gossoLoginTool via SetDeviceInfo,
	/// which its request methods need before they send anything.
	/// </summary>
	public void OnApplicationFocus (bool focus) {
		if (focus) {
			DeviceInfoManager.Instance.Android.DataLoad();
			if (DeviceInfoManager.Instance.Android.GetReadPhoneState () == "0") {
				gossoGameLoginUI.Play_btn.gameObject.SetActive (false);
				gossoGameLoginUI.PlayDisable_btn.gameObject.SetActive (true);
			} else {
				SetDeviceInfo ();
				gossoGameLoginUI.Play_btn.gameObject.SetActive (true);
				gossoGameLoginUI.PlayDisable_btn.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Static so the choice survives a reload of the login scene. ShowDialog's default retry and
	/// OnReboot set it false, a GetgossoUrl retry sets it true, and OnSingletonAwake applies it to
	/// the new panel.
	/// </summary>
	static bool openLoadView = true;
	protected override void OnSingletonAwake() {
		gossoGameLoginUI = (UIManager.Create (UI_Path, PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null)).GetComponent<gossoGameLoginUI>();
		gossoGameLoginUI.SetLoadingView (openLoadView);
	}

	/// <summary>
	/// Clears button listeners and drops the static panel reference, which the GetgossoUrl handler
	/// checks before touching the UI.
	/// </summary>
	protected override void OnSingletonDestroy() {
		if (gossoGameLoginUI != null) {
			gossoGameLoginUI.Play_btn.onClick.Clear ();
			gossoGameLoginUI.FB_btn.onClick.Clear ();
			gossoGameLoginUI.Help_btn.onClick.Clear ();
			gossoGameLoginUI = null;
		}
	}

	/// <summary>
	/// Single pending-work slot shared by all requests. A reply that arrives before Update has run
	/// an earlier handler replaces that handler.
	/// </summary>
	private static Action m_action = null;
	/// <summary>
	/// Built once and reused, so repeated GetgossoUrl calls, retries included, share the same
	/// callback.
	/// </summary>
	private static Action<bool, ServerResponse> m_get_url_callback = null;
	public static void GetgossoUrl() {
		if (m_get_url_callback == null) {
			m_get_url_callback = (bool success, ServerResponse response) => {
				m_action = () => {
					m_action = null;
					// Success just hides the loading view. On failure, unless a saved account is
					// in use, the retry button sets openLoadView and calls GetgossoUrl again.
					if (success) {
						if (gossoGameLoginUI != null) {
							gossoGameLoginUI.SetLoadingView (false);
						}
					} else if (!localAccount){
						WebState (response.status, () => {
							openLoadView = true;
							GetgossoUrl ();
						});
					}
				};
			};
		}
		gossoLoginTool.GetUrlAsync (m_get_url_callback);
	}

	//可接受範圍內，檢查是否有設備
	void GuestCheckDeviceInfo () {
		gossoGameLoginUI.SetLoadingView (true);
		// A non-empty saved game account skips the server check entirely and goes straight to the
		// boot scene.
		if (!string.IsNullOrEmpty (gossoLoginTool.gossoGameAccount) && !createNewID) {
			localAccount = true;
			ChangeScene ();
			return;
		}

		gossoLoginTool.CheckDeviceInfoAsync ((success, response) => {
			m_action = () => {
				m_action = null;
				if (success) {
					goSSOServerResponse serverResponse = new goSSOServerResponse (response.response);
					// Deleted, blocked, SSO and game-data errors show the server message via
					// CheckServerResponseValue. No_User_Data registers a new guest, No_Binding
					// logs the guest in, Is_Binding offers a Facebook login instead, and any other
					// code shows the message with its number.
					switch (serverResponse.ret_value) {
						//檢查失敗
						case (int)gossoLoginTool.gossoUserValue.Error_User_Deleted:
						case (int)gossoLoginTool.gossoUserValue.Error_User_Blocaked:
						case (int)gossoLoginTool.gossoUserValue.Error_SSO_User:
						case (int)gossoLoginTool.gossoUserValue.Error_Game_Data:
							CheckServerResponseValue (response.response);
							break;
						//沒有使用者
						case (int)gossoLoginTool.gossoUserValue.No_User_Data:
							GuestRegister ();
							break;
						//已經綁定帳號
						case (int)gossoLoginTool.gossoUserValue.Is_Binding:
							SystemDialog.Open (Localization.Get ("OPTION_SNS_IS_BINDED"), null, null, () => FBInit (), Localization.Get("OPTION_SNS_LOGIN"), null, null, false);
							break;
						//沒有綁定帳號
						case (int)gossoLoginTool.gossoUserValue.No_Binding:
							GuestLogin ();
							break;
						default:
							Debug.Log ("Check erroe code : " + serverResponse.ret_value + "   msg : " + serverResponse.msg);
							ShowDialog (serverResponse.msg + string.Format("\n({0})", serverResponse.ret_value), null);
							gossoGameLoginUI.SetLoadingView (false);
							break;
					}
				} else {
					// Transport failure goes to WebState with no action, so its retry reloads the
					// login scene.
					WebState (response.status, null);
				}
			};
		});
	}

	//無法進入時初始化裝置資訊
	void DialogReadPhoneState () {
		// Every third count swaps in a different message key. YES increments the count and asks
		// for READ_PHONE_STATE again, while the Facebook choice goes to FBInit.
		string message = "PERMISSION_MSG";
		if (clickPermissionCount % 3 == 0)
			message = "PERMISSION_MSG_EVERY_3_TIMES";

		SystemDialog.Open (Localization.Get (message), null, null, FBInit, Localization.Get ("Facebook"), delegate () {
			clickPermissionCount += 1;
			PermissionManager.RequestPermission (new string[]{ "android.permission.READ_PHONE_STATE" });
		}, Localization.Get ("YES"), false);
	}

	void GuestRegister () {
		gossoLoginTool.RegisterDeviceIdAsync ((success, response) => {
			m_action = () => {
				m_action = null;
				if (success) {
					// The REGISTER analytics event is sent only when the reply had ret_value 0.
					if (CheckServerResponseValue (response.response)) {
						// 匿名帳號註冊事件
						GoAnalytics.TrackEvent ("REGISTER", new object[]{ new Dictionary <string, object> () { {"category", "ACCOUNT"}, {"value", TimeManager.ServerTime} }});
					}
				} else {
					WebState (response.status, null);
				}
			};
		});
	}

	/// <summary>
	/// Logs in with the stored device ID and hands a successful reply to CheckServerResponseValue.
	/// </summary>
	void GuestLogin ()
	{
		gossoLoginTool.LoginDeviceIdAsync ((success, response) => {
			m_action = () => {
				m_action = null;
				if (success) {
					CheckServerResponseValue (response.response);
				} else {
					WebState (response.status, null);
				}
			};
		});
	}

	/// <summary>
	/// The result handler logs into the server with the Facebook user ID when FB.IsLoggedIn is
	/// true, and otherwise hides the loading view. FBLogin is called directly only when the
	/// Facebook platform is already initialized; otherwise Init is called.
	/// </summary>
	void FBInit () {
		gossoGameLoginUI.SetLoadingView (true);

		SingletonBase<GoOpenID>.Instance.SetCallback (FBLogin, delegate(System.Object result) {
			if (FB.IsLoggedIn) {
				OpenIdLogin (AccessToken.CurrentAccessToken.UserId, "facebook");
			} else {
				gossoGameLoginUI.SetLoadingView (false);
			}
		}, null);
		if (!SingletonBase<GoOpenID>.Instance.GetPlatform (OPENID_TYPE.FaceBook).initialize) {
			SingletonBase<GoOpenID>.Instance.Init (OPENID_TYPE.FaceBook);
		} else {
			FBLogin ();
		}
	}

	void FBLogin () {
		// Requests the public_profile, email and user_friends permissions as one comma-separated
		// string.
		SingletonBase<GoOpenID>.Instance.Login (OPENID_TYPE.FaceBook, new object[]{ "public_profile,email,user_friends" });
	}

	void OpenIdLogin (string openID, string thirdPlatform) {
		gossoLoginTool.LoginOpenIdAsync (openID, thirdPlatform, (success, response) => {
			m_action = () => {
				m_action = null;
				if (success) {
					CheckServerResponseValue (response.response);
				} else {
					WebState (response.status, null);
				}
			};
		});
	}

	/// <summary>
	/// ret_value 0 means success. The three account values are saved through gossoLoginTool's
	/// PlayerPrefs properties, analytics gets the game account as user ID if it is non-empty,
	/// new_account "1" adds a REGISTER event, and the boot scene loads. Any other value shows msg
	/// plus the code on a new line, for example "(-3)", and hides the loading view.
	/// </summary>
	bool CheckServerResponseValue (string response) {
		//Check ResposeValue
		goSSOServerResponse goSSOResponse = new goSSOServerResponse (response);
		if (goSSOResponse.ret_value == 0) {
			gossoLoginTool.gossoUserAccount = goSSOResponse.user_account;
			gossoLoginTool.gossoGameAccount = goSSOResponse.game_account;
			gossoLoginTool.gossoGameIsBind = goSSOResponse.is_bind;
			if (gossoLoginTool.gossoGameAccount != string.Empty) {
				GoAnalytics.SetUserID (gossoLoginTool.gossoGameAccount);
			}

			if (goSSOResponse.new_account == "1") {
				// 新的匿名ID註冊
				GoAnalytics.TrackEvent ("REGISTER", new object[]{ new Dictionary <string, object> () { {"category", "ACCOUNT"}, {"value", TimeManager.ServerTime} }});
			}
			ChangeScene ();
			return true;
		} else {
			string message = goSSOResponse.msg + string.Format("\n({0})", goSSOResponse.ret_value);
			ShowDialog (message, null);
			gossoGameLoginUI.SetLoadingView (false);

			return false;
		}
	}

	/// <summary>
	/// Reads the device JSON from DeviceInfoManager and passes it to gossoLoginTool. It uses the
	/// Production stage, platform type 2, this class's game name and language, and the JSON's
	/// appVersionCode as the app version. The deviceId and appVersionCode fields are read directly.
	/// </summary>
	public static void SetDeviceInfo () {
		JsonData deviceInfo = JsonMapper.ToObject (DeviceInfoManager.Instance.GetAll ());
		DraritixServerRequest.StageType StageSelect;

		StageSelect = DraritixServerRequest.StageType.Production;
		string deviceId = deviceInfo["deviceId"].ToString ();
		int platformType = 2;
		gossoLoginTool.SetUserDeviceInfo (StageSelect, deviceId, GameName, BundleInfo.GetUUID (), Language, deviceInfo.ToJson (), platformType, deviceInfo["appVersionCode"].ToString());
		Debug.Log ("deviceId: " + deviceId + " GameName: " + GameName + " UUID: " + BundleInfo.GetUUID () + " Language: " + Language + " deviceInfo: " + deviceInfo.ToJson ());
	}

	/// <summary>
	/// Returns true for Success and shows nothing. Any other status opens a retry dialog that runs
	/// action, or reloads the login scene when action is null.
	/// </summary>
	public static bool WebState (WebExceptionStatus exception, Action action){
		if (exception != WebExceptionStatus.Success) {
			ShowDialog (GetWebErroeMessage (exception), action);
		}
		return exception == WebExceptionStatus.Success;
	}

	public static string GetWebErroeMessage (WebExceptionStatus state) {
		string message = string.Empty;
		// Timeout gets its own text, and every other status, ConnectFailure included, gets the
		// not-connected text. The status name is appended in parentheses on a new line.
		switch (state) {
			case WebExceptionStatus.Timeout:
				message = string.Format("{0}\n({1:X8})", Localization.Get ("ERROR_NETWORK_TIMEOUT"), state.ToString());
				break;
			case WebExceptionStatus.ConnectFailure:
				message = string.Format("{0}\n({1:X8})", Localization.Get ("ERROR_NETWORK_NOT_CONNECTED"), state.ToString());
				break;
			default:
				message = string.Format("{0}\n({1:X8})", Localization.Get ("ERROR_NETWORK_NOT_CONNECTED"), state.ToString());
				break;
		}

		return message;
	}

	/// <summary>
	/// The retry button runs action if one is given. Otherwise it marks the next panel to open
	/// without its loading view and reloads the gosso_Login scene.
	/// </summary>
	static void ShowDialog (string errorMsg, Action action) {
		SystemDialog.Open (errorMsg, null, null, () => {
				if (action != null) {
					action ();
				} else {
					openLoadView = false;
					SceneManager.ChangeScene ("gosso_Login", SceneManager.Type.Object, false, true, true, false, false, true);
				}
			}, Localization.Get("ERROR_BUTTON_RETRY"), null, null, false);
	}

	void ShowHelpMenu () {
		GoWrap.INSTANCE.showMenu ();
	}

	void ChangeScene () {
		// Clearing m_action after starting the scene load drops any reply handler that has not run
		// yet.
		SceneManager.ChangeScene ("boot", SceneManager.Type.Object, false, false, false, true, true, true);
		m_action = null;
	}

	public static void OnReboot () {
		// Only sets flags; openLoadView false makes the next panel start without its loading view.
		switchAccount = true;
		openLoadView = false;
	}

	/// <summary>
	/// Builds an uppercase hex MD5 of the user account, the saved account_uuid, the game account
	/// and login_name, joined in that order. Each of the 16 hash bytes becomes two characters, so
	/// 0x0A gives "0A" and the result is 32 characters long.
	/// </summary>
	public static string GetLoginToken (string login_name) {
		string tmp = string.Empty;
		MD5 md5 = System.Security.Cryptography.MD5.Create ();
		byte[] bytHash = md5.ComputeHash (System.Text.Encoding.Default.GetBytes (gossoLoginTool.gossoUserAccount + PlayerPrefs.GetString ("account_uuid") + gossoLoginTool.gossoGameAccount + login_name));

		for (int i = 0; i < bytHash.Length; i++) {
			tmp += string.Format ("{0:X2}", bytHash [i]);
		}
		return tmp;
	}
}
