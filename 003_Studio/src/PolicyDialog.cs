/*
 * Terms-of-use consent dialog. Open builds it from a prefab, stores the opened and closed
 * callbacks, fills it through Set and opens it. The read button only reveals the policy web view,
 * while accept sends a consent request and closes the dialog once the server reports success.
 * OnClosed aborts any pending request, passes the reply to the closed callback and destroys the
 * window.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using LitJson;

public class PolicyDialog : WindowContentBase{
	
	/// ボタンイベントリスナー(最新の利用規約に同意する)
	public UIEventListener m_button_accept;
	
	/// ボタンのラベル(最新の利用規約に同意する)
	public UICustomLabel m_text_accept;
	
	/// ボタンイベントリスナー(利用規約を読む)
	public UIEventListener m_button_confirm;
	
	/// ボタンのラベル(利用規約を読む)
	public UICustomLabel m_text_confirm;
	
	/// テキスト(事実と異なるご利用をされ...)
	public UICustomLabel m_text;
	
	/// ボタンのトランスフォーム
	public Transform m_buttons;
	
	public GameObject prefab_policy_webview;

	private System.Action eventOpend;
	private System.Action<WindowResponse.Reply> eventClosed;
	private WindowResponse.Reply m_reply;
	
	/// <summary>
	/// Created in Awake and parented to this dialog at its origin with unit scale; Set hides it
	/// until the read button is pressed.
	/// </summary>
	private GameObject go_policy_webview;

	private ConnectBase m_connection;

	//############################################################################
	// MonoBehaviour.

	protected override void Awake()
	{
		go_policy_webview = GameObject.Instantiate(prefab_policy_webview) as GameObject;
		go_policy_webview.transform.parent = this.transform;
		go_policy_webview.transform.localPosition = Vector3.zero;
		go_policy_webview.transform.localScale = Vector3.one;
	}
	
	public void Set()
	{
		go_policy_webview.gameObject.SetActive(false);

		m_text.SetTagText( Localization.Get( "POLICY_PLEASE_ACCEPT" ) );
		// The first-time caption is used only when LoginMain exists and the intro tutorial has not
		// started (progress 0 or below); otherwise, including when LoginMain is absent, the
		// renewal caption is used.
		if ( LoginMain.Instance != null 
		    && LoginMain.Instance.tutorialData.intro_progress <= 0 )
		{
			m_window_title = Localization.Get( "POLICY_CAPTION" );
		} else {
			m_window_title = Localization.Get( "POLICY_CAPTION_RENEWED" );
		}
		m_enable_x_button = false;

		SetWindow( m_window );
		
		m_button_accept.onClick = OnClickAccept;
		m_button_confirm.onClick = OnClickConfirm;
		
		m_text_accept.text = Localization.Get( "POLICY_BUTTON_ACCEPT" );
		m_text_confirm.text = Localization.Get( "POLICY_BUTTON_CHECK" );
	}
	
	private void OnClickConfirm(GameObject go){
		go_policy_webview.gameObject.SetActive(true);
	}

	private void OnClickAccept(GameObject go)
	{
		// Set before the request, so a dialog closed after the server's success reports Accept; on
		// failure it stays open.
		m_reply = WindowResponse.Reply.Accept;
		m_connection = new ConnectBase();
		m_connection.Request(
			GameConcentToKiyakuRequest.Create()
			, ( bool success, ServerWebResponse resp) =>
			{
				if ( success )
				{
					Close();
				}
			});
	}

	protected override void OnOpend()
	{
		base.OnOpend();

		if ( eventOpend != null )
		{
			eventOpend();
		}
	}
	
	protected override void OnClosed()
	{
		if (m_connection != null && m_connection.IsConnecting)
		{
			m_connection.Abort();
		}

		base.OnClosed();

		if ( eventClosed != null )
		{
			// Runs before DestroyWindow, so the caller gets the reply while the dialog still
			// exists.
			eventClosed(m_reply);
		}

		DestroyWindow();
	}
	
	//############################################################################
	/// 利用規約ダイアログを開く.
	
	public static PolicyDialog Open(System.Action opened, System.Action<WindowResponse.Reply> closed)
	{
		string prefab_name = "Assets/Resources/Prefabs/Interfaces/Common/policy_dialog.prefab";
		
		PolicyDialog uiDialog = Create<PolicyDialog>(prefab_name, PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, "dialog_policy");
		
		if ( opened != null )
		{
			uiDialog.eventOpend = opened;
		}
		
		if ( closed != null )
		{
			uiDialog.eventClosed = closed;
		}
		
		uiDialog.Set();
		uiDialog.Open();

		return uiDialog;
	}
}
