/*
 * Web view for the picture book page. Start sets the page URL before base.Start runs, and the
 * close button hides the view and raises eventClose.
 */
using System;
using UnityEngine;

public class PictureBookWebView : ActionWebView {
	public System.Action eventClose;

	private bool is_visible = true;

	protected override void Start()
	{
		m_URL = NetworkContext.pictureBookURL;
		base.Start();
		m_webViewObject.SetTransparentBackground( false );
		ButtonCloseDelegate += delegate()
		{
			this.gameObject.SetActive(false);

			if( eventClose != null )
			{
				eventClose();
			}
		};
	}

	public override void OnClickWebView( string msg )
	{
		// The close delegate already calls eventClose, so it is called here only without one.
		if( ButtonCloseDelegate != null )
		{
			ButtonCloseDelegate();
		}
		else if( eventClose != null )
		{
			eventClose();
		}
	}

	public void SetVisible( bool b )
	{
		m_webViewObject.SetVisibility(b);
		is_visible = b;
	}

	void OnEnable()
	{
		// On first activation OnEnable runs before Start, so m_webViewObject may still be null;
		// after SetVisible(false), re-enabling leaves the view hidden and does not reload it.
		if( m_webViewObject != null && is_visible )
		{
			m_webViewObject.SetVisibility(true);
			m_webViewObject.LoadURL( m_URL );
		}
	}

}
