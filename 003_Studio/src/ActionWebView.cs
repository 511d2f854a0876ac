using System;
using UnityEngine;

/// <summary>
/// Base of the in-game web pages (policy, EULA, help, credits, picture book...). A subclass sets
/// m_URL before calling base.Start, which opens a web view on that page; a message from the page
/// goes to OnClickWebView. The web view is hidden while this component is disabled (SystemDialog
/// disables every ActionWebView while it is shown) and dropped with it.
/// </summary>
public class ActionWebView : MonoBehaviour
{
	protected string m_URL;
	protected WebViewObject m_webViewObject;

	/// <summary>
	/// Run by the subclasses when their page is closed.
	/// </summary>
	public Action ButtonCloseDelegate;

	protected virtual void Start()
	{
		m_webViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
		m_webViewObject.Init(OnClickWebView);
		m_webViewObject.LoadURL(m_URL);
		m_webViewObject.SetVisibility(true);
	}

	public virtual void OnClickWebView(string msg)
	{
	}

	protected virtual void OnDisable()
	{
		if (m_webViewObject != null)
		{
			m_webViewObject.SetVisibility(false);
		}
	}

	protected virtual void OnDestroy()
	{
		if (m_webViewObject != null)
		{
			Destroy(m_webViewObject.gameObject);
		}
	}
}
