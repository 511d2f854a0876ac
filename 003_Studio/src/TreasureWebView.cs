/*
 * Shows the page at NetworkContext.noticeWebURL plus detail/BloodlineTreaureInfo.html in an opaque
 * web view. The close button or a page click message hides this object and fires eventClose.
 * Re-enabling reloads the page unless SetVisible(false) was the last call.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using LitJson;
using UnityEngine;

public class TreasureWebView : ActionWebView
{
	public Action eventClose;
	
	protected override void Start() {
		m_URL = NetworkContext.noticeWebURL + "detail/BloodlineTreaureInfo.html"; 
		base.Start();
		m_webViewObject.SetTransparentBackground(false);
		
		ButtonCloseDelegate += () => {
			gameObject.SetActive(false);
			if(eventClose != null) eventClose();
		};
	}
	
	public override void OnClickWebView(string msg)
	{
		if(ButtonCloseDelegate != null) ButtonCloseDelegate.Invoke();
		else if(eventClose != null) eventClose();
	}
	
	bool is_visible = true;
	public void SetVisible(bool b)
	{
		m_webViewObject.SetVisibility(b);
		is_visible = b;
	}
	void OnEnable() {
		if (m_webViewObject != null && is_visible)
		{
			m_webViewObject.SetVisibility(true);
			m_webViewObject.LoadURL(m_URL);
		}
	}
}
