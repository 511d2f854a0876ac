/*
 * Web view for the credits page at NetworkContext.creditURL, which is reloaded each time the
 * object is re-enabled unless SetVisible(false) hid it. The close button deactivates the object
 * and calls eventClose. Taps on the page run the same close delegate, or only eventClose when no
 * delegate is set.
 */
using UnityEngine;


public class CreditWebView : ActionWebView
{
	public System.Action eventClose;

	/* フォユー表示可能な状態か */
	bool is_visible = true;
	
	override protected void Start()
	{
		m_URL = NetworkContext.creditURL;
		
		base.Start();
		m_webViewObject.SetTransparentBackground(false);

		ButtonCloseDelegate += () => {
			gameObject.SetActive(false);
			if (eventClose != null) {
				eventClose();	// 横のメニューを表示
			}
		};
	}
	
	/* 開いているwebViewをクリックした際に呼ばれる */
	public override void OnClickWebView (string msg)
	{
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
		if ( (m_webViewObject != null) && is_visible ){
			m_webViewObject.SetVisibility(true);
            m_webViewObject.LoadURL(m_URL);
		}
	}
}
