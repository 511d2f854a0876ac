/*
 * Dialog that asks for a year and a month and reports them through a callback. Open creates the
 * window, fills in the inputs, stores the callback and starts the reply at Deny. The button
 * switches the reply to Accept and closes the window only when both fields parse as integers.
 */
using UnityEngine;

public class RedistAgeWindow : WindowContentBase
{	
	[SerializeField]
	private UIInput m_input_year;

	[SerializeField]
	private UIInput m_input_month;

	[SerializeField]
	private UIEventListener m_button;
	
	private System.Action<WindowResponse.Reply, int, int> m_closed;
	
	private WindowResponse.Reply m_response;
    
	public static RedistAgeWindow Open(System.Action<WindowResponse.Reply,int ,int> closed)
	{
        RedistAgeWindow newWindow = WindowBase.Create<RedistAgeWindow>("Assets/Resources/Prefabs/Interfaces/Common/redist_age_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		newWindow.m_input_year.value = "1995";
		newWindow.m_input_month.value = "7";
		
		newWindow.m_closed = closed;

        newWindow.m_button.onClick = newWindow.OnClicked;

		newWindow.m_response = WindowResponse.Reply.Deny;
		
		// The close button is disabled, so the dialog ends through the button or a direct Close
		// call.
		newWindow.SetEnableCloseButton(false);
		
		return newWindow;
	}
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	public override void DestroyWindow()
	{
		base.DestroyWindow();
	}
	
	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyWindow();
	}
	
	protected override void OnOpend()
	{
		base.OnOpend();
	}
	
	private void OnClicked(GameObject go)
	{
		int year, month;
		if(!int.TryParse(m_input_year.value, out year) || !int.TryParse(m_input_month.value, out month))
			return;
		m_response = WindowResponse.Reply.Accept;
		Close();
	}

	public override void Close()
	{
		// int.TryParse leaves 0 on empty or non-numeric input, so base.Close always runs.
		int year, month;
		int.TryParse(m_input_year.value, out year);
		int.TryParse(m_input_month.value, out month);
		// The callback gets the stored reply, so a window closed without a valid click reports
		// Deny, along with whatever the fields parse to.
		if(m_closed != null)
			m_closed(m_response, year, month);
		base.Close();
	}
}
