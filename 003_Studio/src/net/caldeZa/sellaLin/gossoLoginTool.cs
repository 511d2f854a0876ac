/*
 * Static client for the SSO server, built on the request class aliased as GossoServerRequest.
 * SetUserDeviceInfo must run first: it fills the static fields each request reads, and every
 * request except GetUrlAsync returns without calling back while no device ID is stored. Each
 * request calls either the async request with a lambda or the blocking one that fills a new
 * ServerResponse. It then invokes the callback with a success flag from the private ServerResponse
 * helper, plus the response itself. User account, game account and bind flag live in PlayerPrefs
 * behind static properties.
 */
using UnityEngine;
using System.Diagnostics;
using System.Net;
using System;
using System.Reflection;
using UnityEngine.SceneManagement;
using net.caldeZa.sellaLin;
using GossoServerRequest = net.caldeZa.sellaLin.DraritixServerRequest;

namespace net.caldeZa.sellaLin
{
	public class gossoLoginTool
	{
		
		/// <summary>
		/// Values of a reply's ret_value. The value 0, which the login screen treats as success, is
		/// not listed here.
		/// </summary>
		public enum gossoUserValue
		{
			Error_Register_Fail = -5,		//綁定失敗(已有使用者)
			Error_User_Deleted = -4,			//帳號已被刪除
			Error_User_Blocaked = -3,		//帳號已被凍結
			Error_SSO_User = -2,		
			Error_Game_Data = -1,	//已有使用者
			No_User_Data = 1,//無使用者
			Is_Binding = 2,	//已綁定其他帳號
			No_Binding = 3//未綁定其他帳號
		}

		#region Variable

		//目前的gosso server模式 : 0=sandbox , 1=green , 2=release
		static GossoServerRequest.StageType m_ssoServerType;

		//平台類型
		//用來確定連線時的 Server
		static int m_platformType = 0;

		//WebException的狀態，用來判斷是否成功
		static WebExceptionStatus webState = WebExceptionStatus.Success;	

		//設備識別碼
		//每臺不同設備都有自己的識別碼
		static string m_device_id = string.Empty;

		//機器ID
		static string m_uuid = string.Empty;

		//語系
		static string m_language = string.Empty;

		//遊戲名稱縮寫
		static string m_game_name = string.Empty;

		//設備資訊(isDebug,isSimulator,isJailBreak,appVersionCode,deviceId,model,os_info)
		static string m_device_info = string.Empty;

		//app開發版本號(ex:1.0)
		static string m_appVersion = string.Empty;

		#endregion

		#region Property
		//同個設備的用戶ID，登入次數越多 / 鎖帳號時需要提供
		public static string gossoUserAccount {
			// PlayerPrefs returns an empty string for a missing key, so this reads empty before
			// any successful login.
			get { return PlayerPrefs.GetString ("gosso_user_account"); }
			set { PlayerPrefs.SetString("gosso_user_account",value); }
		}

		//game ID，gosso server發給給各個Game認證，不同的game有對應的game account
		//ex:A=>wp , B=>lb , C=>w64
		//gosso server會對應user_account做定向給game
		public static string gossoGameAccount {
			// An empty value here is what sends the login screen to the server instead of straight
			// to the boot scene.
			get { return PlayerPrefs.GetString ("gosso_game_account"); }
			set { PlayerPrefs.SetString("gosso_game_account",value); }
		}

		//是否已綁定其他帳號
		public static string gossoGameIsBind {
			get { return PlayerPrefs.GetString ("gosso_game_is_bind"); }
			set { PlayerPrefs.SetString("gosso_game_is_bind",value); }
		}
		#endregion

		#region Static Method
		/// <summary>
		/// After this, the three properties read empty again.
		/// </summary>
		public static void DeleteAccountData () {
			PlayerPrefs.DeleteKey ("gosso_user_account");
			PlayerPrefs.DeleteKey ("gosso_game_account");
			PlayerPrefs.DeleteKey ("gosso_game_is_bind");
		}

		//Sets GameName and DeviceId
		public static void SetUserDeviceInfo(GossoServerRequest.StageType ssoServerType, string deviceId,string gameName , string uuid , string language , string deviceType, int platformType, string appVersion){
			// deviceType is stored as m_device_info, the full device JSON sent with most requests.
			m_ssoServerType = ssoServerType;
			m_device_id = deviceId;
			m_game_name = gameName;
			m_uuid = uuid;
			m_language = language;
			m_device_info = deviceType;
			m_platformType = platformType;
			m_appVersion = appVersion;
		}

		//是否已經設置設備資訊
		static bool checkUserDeviceInfo()
		{
			// Only the device ID is checked; the other fields may still be empty.
			if (m_device_id == string.Empty) {
				UnityEngine.Debug.LogError ("Not Set UserDeviceInfo!");
				return false;
			}
			return true;
		}
		#endregion

		#region Public Method

		//藉由目前連線的server http://server.example?app_version=1.0.1&game_name=WP&gameServerForclient=1
		public static void GetUrlAsync (Action<bool, ServerResponse> callback, bool useAsync = true) {
			// No device-info check here. It sends only stage, app version and game name, which
			// hold their defaults until SetUserDeviceInfo runs.
			ServerResponse response;
			if (useAsync) {
				GossoServerRequest.RequestGetUrlAsync (m_ssoServerType, m_appVersion, m_game_name, (res) => {
					if (callback != null) {
						callback.Invoke (ServerResponse (res, "gossoLoginTool.GetUrlAsync"), res);
					}
				});
			} else {
				response = new ServerResponse ();
				// Blocking path: the status is the return value, and the reply text and URL come
				// back through out parameters.
				response.status = GossoServerRequest.RequestGetUrl (m_ssoServerType, m_appVersion, m_game_name, out response.response,out response.url);
				if (callback != null) {
					// The log label here is the bare method name, without the class prefix used in
					// the async branch.
					callback.Invoke (ServerResponse (response, MethodBase.GetCurrentMethod ().Name), response);
				}
			}
		}

		//送出裝置資訊給server 取得log並顯示在server後台
		public static void LoginLogAsync (Action<bool, ServerResponse> callback, bool useAsync = true) {
			// The game account is read from PlayerPrefs at call time, not from a stored field.
			if (!checkUserDeviceInfo ()) {
				return;
			}

			ServerResponse response;
			if (useAsync) {
				GossoServerRequest.RequestLoginLogAsync (m_ssoServerType, m_device_id,m_game_name,gossoGameAccount,m_device_info, (res) => {
					if (callback != null) {
						callback.Invoke (ServerResponse (res, "gossoLoginTool.LoginLogAsync"), res);
					}
				});
			} else {
				response = new ServerResponse ();
				response.status = GossoServerRequest.RequestLoginLog(m_ssoServerType, m_device_id,m_game_name,gossoGameAccount,m_device_info, out response.response, out response.url);
				if (callback != null) {
					callback.Invoke (ServerResponse (response, MethodBase.GetCurrentMethod ().Name), response);
				}
			}
		}

		//檢查目前裝置與server是否已有gosso過的資訊
		public static void CheckDeviceInfoAsync(Action<bool, ServerResponse> callback, bool useAsync = true) {
			// Sends only device ID and game name. The reply's ret_value tells the login screen
			// whether to register, log in or offer Facebook.
			if (!checkUserDeviceInfo ()) {
				return;
			}

			ServerResponse response;
			if (useAsync) {
				GossoServerRequest.RequestCheckDeviceInfoAsync (m_ssoServerType, m_device_id,m_game_name, (res) => {
					if (callback != null) {
						callback.Invoke (ServerResponse(res, "gossoLoginTool.CheckDeviceInfoAsync"), res);
					}
				});
			} else {
				response = new ServerResponse ();
				response.status = GossoServerRequest.RequestCheckDeviceInfo (m_ssoServerType, m_device_id, m_game_name, out response.response,out response.url);
				if (callback != null) {
					callback.Invoke (ServerResponse(response, MethodBase.GetCurrentMethod ().Name), response);
				}
			}
		}

		//裝置初次註冊用，跟server link，取得共用帳號及game帳號
		public static void RegisterDeviceIdAsync(Action<bool, ServerResponse> callback, bool useAsync = true) {
			// Besides device ID and game name, registration sends the UUID, language, platform
			// type and device JSON.
			if (!checkUserDeviceInfo ()) {
				return;
			}

			ServerResponse response;
			if (useAsync) {
				GossoServerRequest.RequestRegisterDeviceIdAsync (m_ssoServerType, m_device_id,m_game_name,m_uuid,m_language,m_platformType, m_device_info, (res) => {
					if (callback != null) {
						callback.Invoke (ServerResponse(res, "gossoLoginTool.RegisterDeviceIdAsync"), res);
					}
				});
			} else {
				response = new ServerResponse ();
				response.status = GossoServerRequest.RequestRegisterDeviceId (m_ssoServerType, m_device_id,m_game_name,m_uuid,m_language, m_platformType,m_device_info, out response.response,out response.url);
				if (callback != null) {
					callback.Invoke (ServerResponse(response, MethodBase.GetCurrentMethod ().Name), response);
				}
			}
		}

		//裝置登入使用
		public static void LoginDeviceIdAsync (Action<bool, ServerResponse> callback, bool useAsync = true)	{
			// Logs in by device ID; a successful reply carries the accounts the caller saves.
			if (!checkUserDeviceInfo ()) {
				return;
			}

			ServerResponse response;
			if (useAsync) {
				GossoServerRequest.RequestLoginDeviceIdAsync (m_ssoServerType, m_device_id,m_game_name,m_device_info, (res) => {
					if (callback != null) {
						callback.Invoke (ServerResponse (res, "gossoLoginTool.LoginDeviceIdAsync"), res);
					}
				});
			} else {
				response = new ServerResponse ();
				response.status = GossoServerRequest.RequestLoginDeviceId (m_ssoServerType, m_device_id,m_game_name,m_device_info, out response.response,out response.url);
				if (callback != null) {
					callback.Invoke (ServerResponse(response, MethodBase.GetCurrentMethod ().Name), response);
				}
			}
		}

		//第三方登入，用來登入facebook/google/apple account
		public static void LoginOpenIdAsync(string openId,string thirdPlatform, Action<bool, ServerResponse> callback, bool useAsync = true){
			// Identifies the player by openId and thirdPlatform rather than by device ID, though
			// the device-ID check still applies.
			UnityEngine.Debug.Log ("LoginOpenIdAsync : open ID = " + openId + " thirdPlatform : " + thirdPlatform);
			if (!checkUserDeviceInfo ()) {
				return;
			}

			ServerResponse response;
			if (useAsync) {
				GossoServerRequest.RequestLoginOpenIdAsync (m_ssoServerType, openId, thirdPlatform, m_game_name,m_uuid,m_language, m_platformType,m_device_info, (res) => {
					if (callback != null) {
						callback.Invoke (ServerResponse (res, "gossoLoginTool.LoginOpenIdAsync"), res);
					}
				});
			} else {
				response = new ServerResponse ();
				response.status = GossoServerRequest.RequestLoginOpenId (m_ssoServerType, openId, thirdPlatform,m_game_name,m_uuid,m_language, m_platformType,m_device_info, out response.response,out response.url);
				if (callback != null) {
					callback.Invoke (ServerResponse(response, MethodBase.GetCurrentMethod ().Name), response);
				}
			}
		}

		//取得該openId是否已綁定共同帳號
		public static void CheckOpenIdAsync(string openId,string thirdPlatform, Action<bool, ServerResponse> callback, bool useAsync = true){
			UnityEngine.Debug.Log ("LoginOpenIdAsync : open ID = " + openId + " thirdPlatform : " + thirdPlatform);
			if (!checkUserDeviceInfo ()) {
				return;
			}

			ServerResponse response;
			if (useAsync) {
				// Sends only openId, platform and game name.
				GossoServerRequest.RequestCheckOpenIdAsync (m_ssoServerType, openId,thirdPlatform, m_game_name, (res) => {
					if (callback != null) {
						callback.Invoke (ServerResponse(res, "gossoLoginTool.CheckOpenIdAsync"), res);
					}
				});
			} else {
				response = new ServerResponse ();
				response.status = GossoServerRequest.RequestCheckOpenId (m_ssoServerType, openId,thirdPlatform, m_game_name, out response.response,out response.url);
				if (callback != null) {
					callback.Invoke (ServerResponse(response, MethodBase.GetCurrentMethod ().Name), response);
				}
			}
		}

		//該匿名/第三方登入用來綁定第三方登入
		public static void BindOpenIdAsync(string openId,string thirdPlatform, Action<bool, ServerResponse> callback, bool useAsync = true){
			UnityEngine.Debug.Log ("LoginOpenIdAsync : open ID = " + openId + " thirdPlatform : " + thirdPlatform);
			if (!checkUserDeviceInfo ()) {
				return;
			}

			ServerResponse response;
			if (useAsync) {
				// Binding sends the stored user account, read from PlayerPrefs at call time.
				GossoServerRequest.RequestBindOpenIdAsync (m_ssoServerType, openId, thirdPlatform, m_game_name, gossoUserAccount, m_device_info, (res) => {
					if (callback != null) {
						callback.Invoke (ServerResponse (res, "gossoLoginTool.BindOpenIdAsync"), res);
					}
				});
			} else {
				response = new ServerResponse ();
				response.status = GossoServerRequest.RequestBindOpenId (m_ssoServerType, openId,thirdPlatform,m_game_name,gossoUserAccount,m_device_info, out response.response,out response.url);
				if (callback != null) {
					callback.Invoke (ServerResponse(response, MethodBase.GetCurrentMethod ().Name), response);
				}
			}
		}
		#endregion

		/// <summary>
		/// Shares its name with the ServerResponse type. It logs the method label, status, reply
		/// and URL as a warning with a rich-text color tag, and returns true only for
		/// WebExceptionStatus.Success. That flag covers the transport only; callers read ret_value
		/// from the reply separately.
		/// </summary>
		private static bool ServerResponse (ServerResponse response, string methodName) {
			UnityEngine.Debug.LogWarning ("<color=#ffffffff>" + methodName + " : </color> WebExceptionStatus: " + response.status.ToString() + " / response: " + response.response + " / URL : " + response.url);
			return response.status == WebExceptionStatus.Success;
		}
	}
}
