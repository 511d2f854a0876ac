/*
 * Web view page for the terms of use, loaded from NetworkContext.policyWebURL; closing hides the
 * object and calls eventClose, and re-enabling reloads the page if it was last set visible.
 */
using UnityEngine;

public class PolicyWebView : ActionWebView {

	public System.Action eventClose;
	private bool is_visible = true;  // setVisibleによって格納しておき、OnEnableで復元してあげる
	
	protected override void Start()
	{
		m_URL = NetworkContext.policyWebURL;
		base.Start();

		m_webViewObject.SetTransparentBackground(false);

		ButtonCloseDelegate += (() => {
			gameObject.SetActive(false);
			
			if( eventClose != null ){
				eventClose();
			}
		});
	}

	public override void OnClickWebView( string msg )
	{
		// Any message from the page is treated as a close request.
		if ( ButtonCloseDelegate != null )
		{
			ButtonCloseDelegate();
		}
		else if( eventClose != null ){
			eventClose();
		}
	}

	// ブラウザを非表示にする際に使う。Destroyでもいいかもしれないけど、一応。
	public void SetVisible( bool b )
	{
		m_webViewObject.SetVisibility( b );
		is_visible = b;
	}

	// Loadした状態でSetVisible( false )した場合に Set( true ) で復帰できない問題の対処
	void OnEnable()
	{
		// 初回時にはまだ判定してほしくない
		if ( m_webViewObject != null && is_visible == true )
		{
			m_webViewObject.SetVisibility( true );
			m_webViewObject.LoadURL( m_URL );
		}
	}
}
