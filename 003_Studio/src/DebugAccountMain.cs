/*
 * Scene object that loads the get_url scene additively on awake and then, driven each frame by
 * Update through a Procedure, sends one debug registration request once a common URL exists. On
 * success it wipes PlayerPrefs except the UNITY5_READY value, stores the new account id and
 * changes to the boot scene.
 */
using UnityEngine;
using LitJson;

public class DebugAccountMain : SceneObject
{
	public bool isDone{ get{ return m_Done; }}

	private bool m_Done = false;
	private LoginUtil.LoginInfo m_loginInfo;
	private ConnectBase m_Connector = new ConnectBase();
	private bool m_connecting = false;
	private Procedure m_Proc = new Procedure();

	private string m_account_id = string.Empty;

	protected override void OnSingletonAwake()
	{
		SceneManager.LoadAdditive( "get_url" );
		// RegisterID runs each frame and returns early until NetworkContext.commonURL is
		// non-empty.
		m_Proc.Func = RegisterID;
	}
	
	protected override void OnSingletonDestroy()
	{
		m_Proc = null;

		if( m_Connector != null && m_Connector.IsConnecting )
		{
			m_Connector.Abort();
		}
		m_Connector = null;
	}
	
	public override bool IsSceneLoadCompleted()
	{
		return true;
	}

	public void Update()
	{
		m_Proc.Execute();
	}

	private void RegisterID()
	{
		if( NetworkContext.commonURL == string.Empty ){ return; }
		m_loginInfo = new LoginUtil.LoginInfo( string.Empty, 1 );
		const string language = "EN";
		// This fixed server_id fills the argument slot that DebugAccount fills with platform_id.
		int server_id = 2;
		// m_account_id is still empty at this point, so the debug request carries an empty id.
		m_Connector.Request(
			DbgDbgRegistAccountRequest.Create(
				m_loginInfo.uuid,
				m_account_id,
				language,
				m_loginInfo.platform ,
				server_id,
				m_loginInfo.device ,
				m_loginInfo.carrier
			),
			this.CallbackRegister, false, true
		);
		// Clearing the function after sending keeps RegisterID from being called again through
		// m_Proc, so the request goes out only once.
		m_Proc.Func = null;
	}
	
	private void CallbackRegister( bool success, ServerWebResponse response )
	{
		// On failure nothing further happens: the procedure is already cleared, so no retry is
		// made and the scene stays.
		if( success )
		{
			DbgDbgRegistAccountResponse resp = response as DbgDbgRegistAccountResponse;
			m_account_id = resp.account_id;

			// すべてのPlayerPrefsを削除(プル5対策で1個残す)
			int isFirstBootUnity5 = PlayerPrefs.GetInt( "UNITY5_READY", 0 );
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString( "account_hash", string.Empty );
			PlayerPrefs.SetString( "account_id", m_account_id );
			// Unlike DebugAccount, UNITY5_READY is restored after the account keys are written;
			// each key is set on its own, so the order does not change the result.
			PlayerPrefs.SetInt( "UNITY5_READY", isFirstBootUnity5 );

			m_Proc.Func = null;

			SceneManager.ChangeScene( "boot", SceneManager.Type.Object, false, false, false );
		}
	}
}
