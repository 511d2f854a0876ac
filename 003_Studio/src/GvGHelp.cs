using System;
using UnityEngine;

public class GvGHelp : ActionWebView, IClosable
{
	public Action eventClose;

	bool is_visible = true;

	/// <summary>
	/// The URL must be set before base.Start, which is expected to use m_URL.
	/// </summary>
	protected override void Start()
	{
		//get URL
		m_URL = NetworkContext.gvgHelpUrl;
		base.Start();
		m_webViewObject.SetTransparentBackground(false);

		ButtonCloseDelegate += () => {
			Close();
		};
	}

	/// <summary>
	/// Any message from the page closes the view, runs the close delegate and raises eventClose.
	/// </summary>
	public override void OnClickWebView(string msg)
	{
		if(ButtonCloseDelegate != null)
		{
			ButtonCloseDelegate();
		}
		else if(eventClose != null)
		{
			eventClose();
		}
	}

	/// <summary>
	/// Stores the flag so that re-enabling the object respects an earlier hide.
	/// </summary>
	public void SetVisible(bool b)
	{
		m_webViewObject.SetVisibility(b);
		this.is_visible = b;
	}

	/// <summary>
	/// Reloads the page on each enable unless it was hidden with SetVisible(false).
	/// </summary>
	void OnEnable()
	{
		if(m_webViewObject != null && this.is_visible)
		{
			m_webViewObject.SetVisibility(true);
			m_webViewObject.LoadURL(m_URL);
		}
	}

	/// <summary>
	/// Close through the delegate also raises eventClose, so a page message raises it only through this path.
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
		if(eventClose != null)
		{
			eventClose();
		}
	}
}
