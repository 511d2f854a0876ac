using UnityEngine;

//ヘルプ画面
public class HelpWebView : ActionWebView, IClosable
{
	public System.Action eventClose;

	/* フォユー表示可能な状態か */
	bool is_visible = true;
	
	override protected void Start()
	{
		// The URL must be set before base.Start, which creates the web view.
		m_URL = NetworkContext.helpWebURL;
		
		base.Start();
		m_webViewObject.SetTransparentBackground(false);

		ButtonCloseDelegate += OnCloseButton;
	}
	
	/* 開いているwebViewをクリックした際に呼ばれる */
	public override void OnClickWebView (string msg)
	{
		// The close delegate already calls eventClose through Close, so eventClose is called
		// here only when there is no close delegate.
		if(ButtonCloseDelegate != null)
		{
			ButtonCloseDelegate.Invoke();
		}
		else if (eventClose != null) {
			eventClose();	// 横のメニューを表示
		}
	}

	/// <summary>
	/// 表示設定
	/// </summary>
	public void SetVisible(bool b){
		m_webViewObject.SetVisibility(b);
		is_visible = b;
	}

	/// <summary>
	/// 画面がアクティブになった時のハンドラ
	/// 表示可能状態なら表示する
	/// </summary>
	void OnEnable()
	{
		// Each time the page is shown it is reloaded, unless SetVisible(false) hid it.
		if ( (m_webViewObject != null) && is_visible ){
			m_webViewObject.SetVisibility(true);
            m_webViewObject.LoadURL(m_URL);
		}
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void Close(){
		gameObject.SetActive(false);
		// 横メニュー呼出
		if ( eventClose != null ){
			eventClose();
		}
	}

	/* 閉じるボタン */
	private void OnCloseButton()
	{
		Close();
	}
}
