/*
 * Registers a game account with the server and, on a successful reply, resets PlayerPrefs so they
 * hold only the new account id and the UNITY5_READY flag. RegisterID chooses one of two request
 * types by whether an account id is given. Both requests lead to a callback that stores the
 * returned id and sets isDone. isDone turns true only inside those callbacks, and only on success.
 */
using UnityEngine;
using LitJson;

public class DebugAccount : MonoBehaviour
{
	public bool isDone{ get{ return m_Done; }}

	private bool m_Done = false;
	private LoginUtil.LoginInfo m_loginInfo;
	private ConnectBase m_Connector = new ConnectBase();
	private bool m_connecting = false;
	private Procedure m_Proc = new Procedure();

	private string m_account_id = string.Empty;

	protected void RegisterID( string account_id )
	{
		if( NetworkContext.commonURL == string.Empty ){ return; }
		// Fresh login info is built on each call; its uuid, platform, device and carrier fields
		// feed whichever request is sent.
		m_loginInfo = new LoginUtil.LoginInfo( string.Empty, 0 );
		const string language = "JA";
		// A null or empty id sends the normal registration request, which also carries the device
		// info list; a given id goes through the debug request, which sends that id along.
		if( string.IsNullOrEmpty( account_id ) )
		{
			m_Connector.Request(
				GameRegistAccountRequest.Create(
					m_loginInfo.uuid,
					language,
					m_loginInfo.platform ,
					m_loginInfo.platform_id,
					m_loginInfo.device ,
					m_loginInfo.carrier,
					caldeZa.DeviceInfo.DeviceInfoManager.Instance.GetAll()
				),
				this.CallbackRegister, false, true
			);
		}
		else
		{
			m_Connector.Request(
				DbgDbgRegistAccountRequest.Create(
					m_loginInfo.uuid,
					account_id,
					language,
					m_loginInfo.platform ,
					m_loginInfo.platform_id,
					m_loginInfo.device ,
					m_loginInfo.carrier
				),
				this.CallbackRegister_Debug, false, true
			);
		}

		// Cleared after the request is issued, so an earlier success does not leave isDone true
		// for the new registration.
		m_Done = false;
		m_Proc.Func = null;
	}

	private void CallbackRegister( bool success, ServerWebResponse response )
	{
		if( success )
		{
			GameRegistAccountResponse resp = response as GameRegistAccountResponse;
			m_account_id = resp.account_id;

			// すべてのPlayerPrefsを削除(プル5対策で1個残す)
			int isFirstBootUnity5 = PlayerPrefs.GetInt( "UNITY5_READY", 0 );
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt( "UNITY5_READY", isFirstBootUnity5 );

			// アカウント設定保存
			PlayerPrefs.SetString( "account_hash", string.Empty );
			PlayerPrefs.SetString( "account_id", m_account_id );

			// Only success sets this; on failure isDone stays false.
			m_Done = true;
		}
	}
	
	/// <summary>
	/// Same steps as CallbackRegister, but the response is cast to the debug response type.
	/// </summary>
	protected void CallbackRegister_Debug( bool success, ServerWebResponse response )
	{
		if( success )
		{
			DbgDbgRegistAccountResponse resp = response as DbgDbgRegistAccountResponse;
			m_account_id = resp.account_id;

			// すべてのPlayerPrefsを削除(プル5対策で1個残す)
			int isFirstBootUnity5 = PlayerPrefs.GetInt( "UNITY5_READY", 0 );
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt( "UNITY5_READY", isFirstBootUnity5 );

			// アカウント設定保存
			PlayerPrefs.SetString( "account_hash", string.Empty );
			PlayerPrefs.SetString( "account_id", m_account_id );

			m_Done = true;
		}
	}
}
