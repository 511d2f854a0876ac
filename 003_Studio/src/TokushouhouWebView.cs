/*
 * Web view for the legal-notice page. Start points it at the URL from NetworkContext before the
 * base setup, and the close button or any page message hides the object and fires eventClose.
 * OnEnable reapplies the visibility last set through SetVisible.
 */
using System;
using Gsc.Network;

/// <summary>
/// 特商法表示Webビュー
/// </summary>
public class TokushouhouWebView : ActionWebView
{
	public Action eventClose;

	// とりあえずこんなフラグをおいて、特商法で使うタイミングでしか使わないようにしてるだけ
	bool is_visible = true;

	protected override void Start()
	{
		m_URL = NetworkContext.tokushouWebURL;
		
		base.Start();
		m_webViewObject.SetTransparentBackground(false);

		ButtonCloseDelegate += () =>
		{
			gameObject.SetActive(false);
		};
	}

	public override void OnClickWebView(string msg)
	{
		// デリゲートがnullでも即時をはずせないので、先に落ちると営業部がむくれます
		if (ButtonCloseDelegate != null)
		{
			ButtonCloseDelegate();
		}

		if (eventClose != null)
		{
			eventClose();
		}
	}

	public void SetVisible( bool b )
	{
		m_webViewObject.SetVisibility( b );
		is_visible = b;
	}

	private void OnEnable()
	{
		// 有効化しなくても描画できるテストにしたら、書く街フレジャンプするようになりました
		if( m_webViewObject != null )
		{
			m_webViewObject.SetVisibility( true && is_visible );
		}
	}
}
