using System;
using UnityEngine;

/// <summary>
/// The notice window: a web page opened over the game, the notices (NetworkContext.noticeWebURL)
/// or the page of a banner. A message from the page closes it and runs the close callback.
/// </summary>
public class InfoWindow : ActionWebView
{
	public Action eventClose;

	/// <summary>
	/// Opens the window on url, or on the notices when url is null.
	/// </summary>
	public static InfoWindow Open(Action on_close, string url)
	{
		var window = new GameObject("InfoWindow").AddComponent<InfoWindow>();
		window.eventClose = on_close;
		window.m_URL = (url ?? NetworkContext.noticeWebURL);
		return window;
	}

	/// <summary>
	/// Shown again once a system dialog that hid it is closed, as the other pages are.
	/// </summary>
	void OnEnable()
	{
		if (m_webViewObject != null) m_webViewObject.SetVisibility(true);
	}

	public override void OnClickWebView(string msg)
	{
		Destroy(gameObject);
		if (eventClose != null)
		{
			eventClose();
		}
	}
}
