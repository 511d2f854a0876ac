/*
 * Shows the transfer-code window, with the stored account id, two password fields and an OK
 * button. OK stays disabled until both fields hold at least six characters. On click the two
 * fields must match, and only a hash of the password is sent, together with the id, the device
 * UUID and device info. Closing the window destroys it.
 */
using UnityEngine;

using Consts;
using LitJson;

public class OptionTransfer : WindowContentBase {
	//=========================================================================
	// 変数(SerializeField)
	//=========================================================================	
	[SerializeField]
	private UILabel			m_transfer_id;

	[SerializeField]
	private UIInput			m_password;

	[SerializeField]
	private UIInput			m_password_confirm;

	[SerializeField]
	private UIEventListener	m_ok_button;

	[SerializeField]
	private UIEventListener	m_copy_clip_board_button;

	//=========================================================================
	// 変数
	//=========================================================================	
	private ConnectBase		m_connecter = new ConnectBase();
	//=========================================================================
	// デリゲート関数
	//=========================================================================	
	private void OnChangedPassword()
	{		
		// Re-checked on every change to either field. For example, "abc123" and "abc12" have
		// lengths 6 and 5, so OK stays disabled; whether the two match is checked only on click.
		if( m_password.value.Length >= 6 && m_password_confirm.value.Length >= 6 )
		{
			m_ok_button.gameObject.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			m_ok_button.gameObject.GetComponent<UIButton>().isEnabled = false;
		}
	}

	private void OnClickSetting( GameObject go )
	{
		if( m_password.value == m_password_confirm.value )
		{
			// The password itself is not sent; LoginUtil.CreateHash turns it into the value that
			// is registered.
			var password_hash = LoginUtil.CreateHash( m_password.value );

			m_connecter.Request( CommonAccountTransferPasswordRegistRequest.Create( m_transfer_id.text, BundleInfo.GetUUID(), password_hash, caldeZa.DeviceInfo.DeviceInfoManager.Instance.GetAll() ),
				delegate(bool success, ServerWebResponse response)
				{
					if( success )
					{
						//成功メッセージ
						SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get("OPTION_TRANSFER_COMPLETE"), ColorType.InstMessage_Accept);
					}
				});
		}
		else
		{
			SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get("OPTION_TRANSFER_WARNING_PASSWORD") );
			// On a mismatch only the confirmation field is cleared, so the user retypes just that
			// one.
			m_password_confirm.value = string.Empty;
		}
	}

	private void OnClickCopyClipBoard( GameObject go )
	{
		Clipboard.SetTextToClipboard( m_transfer_id.text );
	}

	protected override void OnOpend()
	{	
		base.OnOpend();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyWindow();
	}

	public override void Close()
	{
		base.Close();
	}

	public override void DestroyWindow()
	{
		base.DestroyWindow();
	}
	
	//=========================================================================
	// 内部関数
	//=========================================================================	
	private void Set()
	{
		m_window.TitleText = Localization.Get("OPTION_TRANSFER_CODE");
		m_copy_clip_board_button.onClick = this.OnClickCopyClipBoard;
		m_ok_button.onClick              = this.OnClickSetting;
		// OK stays disabled until OnChangedPassword sees two values of six or more characters.
		m_ok_button.gameObject.GetComponent<UIButton>().isEnabled = false;
		
		// The id shown, copied and sent is the value stored under "account_id".
		m_transfer_id.text = PlayerPrefs.GetString( "account_id" );
		
		EventDelegate.Add( m_password.onChange, OnChangedPassword);
		EventDelegate.Add( m_password_confirm.onChange, OnChangedPassword);
	}
	
	//=========================================================================
	// static関数
	//=========================================================================	
	public static OptionTransfer Open( System.Action closed = null)
	{
		// The cast on the following line reaches the inherited instance Open. A plain
		// window.Open() would bind to this class's static Open instead, because its optional
		// parameter also matches an empty call.
		OptionTransfer window = WindowBase.Create<OptionTransfer>("Assets/Resources/Prefabs/Interfaces/Option/option_04.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center);
		window.Set();
		((WindowContentBase)window).Open();
		return window;
	}
}
