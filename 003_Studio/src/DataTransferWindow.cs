/*
 * Takes over an account from an entered ID and password. OK is enabled only when both inputs are
 * filled and the password has at least six characters. OK saves and removes the stored
 * account_hash and sends a transfer request with the hashed password. On success it wipes
 * PlayerPrefs except UNITY5_READY, stores the new ID and hash, and reloads through
 * SceneManager.ReDownload. On failure, or when the window closes without success, the saved hash
 * is put back, and the closed delegate receives whether the transfer was accepted.
 */
using UnityEngine;
using GlobalDataTable;
using WebAPI;
using Button;

/// <summary>
/// アカウント（ユーザー）引き継ぎ用ウィンドウ
/// </summary>
public class DataTransferWindow : WindowContentBase 
{
	//ダイアログにはバリエーションを持たせたいので、インスペクター上で更新したいので使ってます

	// パスワード
	[SerializeField]
	protected UIInput m_password;
	// アカウントID
	[SerializeField]
	protected UIInput m_account_id;
	// 戻る
	[SerializeField]
	protected UIEventListener m_back_button;
	// OK
	[SerializeField]
	protected UIEventListener m_ok_button;

	/// <summary>
	/// Set true only by a successful transfer and passed to the closed delegate; OnClosed restores
	/// the old hash while it is false.
	/// </summary>
	private bool m_accept = false;

	private ConnectBase m_connecter = new ConnectBase();

	// 引き継ぎ前に保存されていたハッシュ（失敗時に戻す）
	private string m_saved_hash = null;

	private void RestoreHash()
	{
		// Clearing m_saved_hash makes a second call do nothing, since both a failed request and
		// the close can reach here.
		if( m_saved_hash != null )
		{
			PlayerPrefs.SetString("account_hash", m_saved_hash);
			m_saved_hash = null;
		}
	}

	/// <summary>
	/// ウインドウが閉じた時に呼ばれるデリゲート
	/// </summary>
	public event System.Action<bool> m_closed_delegate = null;

	protected override void Awake()
	{
		base.Awake();

		//入力ボックスの設定
		m_back_button.onClick = OnClickBack;
		m_ok_button.onClick = OnClickOk;

		m_ok_button.gameObject.GetComponent<UIButton>().isEnabled = false;
		// 入力が全部揃ってるかのチェックをする
		EventDelegate.Add(m_account_id.onChange, OnChangedInput);
		EventDelegate.Add(m_password.onChange, OnChangedInput);
	}

	private void OnChangedInput()
	{
		// Example: ID "a" with password "12345" keeps OK disabled; a sixth character enables it.
		if(m_password.value.Length >= 6
		   && 0 < m_account_id.value.Length)
		{
			// OKボタンを解禁する
			m_ok_button.gameObject.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			// OKボタンを封印する
			m_ok_button.gameObject.GetComponent<UIButton>().isEnabled = false;
		}
	}
	/// <summary>
	/// 開ききった後
	/// </summary>
	protected override void OnOpend()
	{
		base.OnOpend();
	}
	
	/// <summary>
	/// 閉じ切った後
	/// </summary>
	protected override void OnClosed()
	{
		// A request still running when the window closes is aborted.
		if ( m_connecter != null && m_connecter.IsConnecting == true )
		{
			m_connecter.Abort();
		}

		if( !m_accept )
		{
			RestoreHash();
		}

		if( m_closed_delegate != null )
		{
			m_closed_delegate( m_accept );
		}
		
		base.OnClosed();
		
		DestroyWindow();
	}
	
	/// <summary>
	/// 閉じ始め
	/// </summary>
	public override void Close()
	{
		base.Close();
	}
	
	/// <summary>
	/// 閉じ終わって破棄
	/// </summary>
	public override void DestroyWindow()
	{
		base.DestroyWindow();
		
		// Drops the delegate reference after the base destruction.
		m_closed_delegate = null;
	}
	
	/// <summary>
	/// タイトルを設定する
	/// </summary>
	public void Set()
	{
		// タイトル
		m_window.TitleText = Localization.Get("OPTION_TRANSFER");
	}
	
	/// <summary>
	/// ウインドウを開く
	/// </summary>
	/// <param name="closed"> ウインドウが閉じた時に呼ばれるデリゲート </param>
	/// <returns></returns>
	public static DataTransferWindow Open( System.Action<bool> closed)
	{
		DataTransferWindow window = WindowBase.Create<DataTransferWindow>( "Assets/Resources/Prefabs/Interfaces/Common/transfer_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center );
		
		if( closed != null )
		{
			window.m_closed_delegate = closed;
		}

		// The title is set before Open so it shows when the window appears.
		window.Set();

		window.Open();
		
		return window;
	}
	protected void OnClickOk(GameObject go)
	{
		SeManager.PlaySelect();
		// The saved hash is removed before the request and put back if the transfer does not
		// succeed.
		if( m_saved_hash == null && PlayerPrefs.HasKey("account_hash") )
		{
			// Taken only when nothing is saved yet and the key exists, so an earlier saved hash is
			// not overwritten.
			m_saved_hash = PlayerPrefs.GetString("account_hash");
		}
		PlayerPrefs.DeleteKey("account_hash");
		LoginUtil.LoginInfo login_info = new LoginUtil.LoginInfo(string.Empty, 1);
		string password = LoginUtil.CreateHash(m_password.value);
		m_connecter.Request(
			CommonAccountTransferRequest.Create(
				m_account_id.value
				, login_info.uuid
				, password
				, login_info.platform_id
				, caldeZa.DeviceInfo.DeviceInfoManager.Instance.GetAll()
				),(bool success, ServerWebResponse response)=>
		{
			if(success)
			{
				// m_accept is set before Close so the close handling does not restore the old
				// hash.
				m_accept = true;
				Close();
				
				// Unity5対応状態は引き継ぐ
				int unity5_ready = PlayerPrefs.GetInt("UNITY5_READY", 0);
				// 端末固有ID以外を初期化して新しい設定を書き込む
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("account_id", m_account_id.value);
				PlayerPrefs.SetString("account_hash",password);
				PlayerPrefs.SetInt("UNITY5_READY", unity5_ready);
				
				// 引き継ぎ成功したらリロードを掛ける
				SceneManager.ReDownload();
			}
			else
			{
				RestoreHash();
			}
		}, false, true, null, null);
	}
	protected void OnClickBack(GameObject go)
	{
		m_accept = false;
		SeManager.PlayCancel();
		
		Close();
	}
}
