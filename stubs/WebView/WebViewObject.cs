// Stand-in for WebViewObject (the unity-webview plugin's native web view component): there is no
// browser here. It keeps the page it was asked to load and whether it is shown, logs each call, and
// hands a message from the page to the callback given to Init when SendMessageFromPage is called.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	private Callback m_callback;
	private bool m_visibility;

	/// <summary>Stand-in only: the page last loaded.</summary>
	public string Url { get; private set; }

	public void Init(Callback cb = null, bool transparent = false)
	{
		m_callback = cb;
		Console.WriteLine("[WebView] Init");
	}

	public void LoadURL(string url)
	{
		Url = url;
		Console.WriteLine("[WebView] LoadURL " + url);
	}

	public void SetVisibility(bool v)
	{
		m_visibility = v;
	}

	public bool GetVisibility()
	{
		return m_visibility;
	}

	public void SetTransparentBackground(bool transparent)
	{
	}

	/// <summary>Stand-in only: a message that the shown page sends to the game (as a page's link or button would).</summary>
	public void SendMessageFromPage(string msg)
	{
		if (m_callback != null)
		{
			m_callback(msg);
		}
	}
}
