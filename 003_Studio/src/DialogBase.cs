using System;
using UnityEngine;

/// <summary>
/// Content of a message dialog: the context text and one of four button layouts (NoYes, YesNo,
/// Confirm and the system layout). The reply of the pressed button is handed to the closed
/// delegate once the window has closed.
/// </summary>
public class DialogBase : WindowContentBase
{
	public enum Type
	{
		Confirm,
		NoYes,
		YesNo,
		No,
		System,
	}

	/// <summary>
	/// One button layout: its root, an accept and a deny button with their labels.
	/// </summary>
	[Serializable]
	public class DialogDetail
	{
		public GameObject m_root;
		public UIEventListener m_btn_accept;
		public UILabel m_lbl_accept;
		public UIEventListener m_btn_deny;
		public UILabel m_lbl_deny;
		public bool m_enable_cancel = true;

		public void Initialize(Action<WindowResponse.Reply> replied, string btn_accept, string btn_deny)
		{
			if (m_root != null) {
				m_root.SetActive(true);
			}
			if (m_btn_accept != null) {
				m_btn_accept.gameObject.SetActive(true);
				if (m_lbl_accept != null) m_lbl_accept.text = btn_accept;
				m_btn_accept.onClick = (go) => replied(WindowResponse.Reply.Accept);
			}
			if (m_btn_deny != null) {
				m_btn_deny.gameObject.SetActive(true);
				if (m_lbl_deny != null) m_lbl_deny.text = btn_deny;
				m_btn_deny.onClick = (go) => replied(WindowResponse.Reply.Deny);
			}
		}
	}

	private static string[] s_context_format = null;
	private static string[] s_accept_format = null;

	public UILabel m_text;
	public Transform m_buttons;
	public DialogDetail m_noYes;
	public DialogDetail m_yesNo;
	public DialogDetail m_confirm;
	public DialogDetail m_system;

	private Action m_opened = null;
	private Action<WindowResponse.Reply> m_closed = null;
	private WindowResponse.Reply m_reply = WindowResponse.Reply.Cancel;

	/// <summary>
	/// Format arguments for the context of the next dialog whose texts are set; used once.
	/// </summary>
	public static void SetContextFormatStrings(string[] strs)
	{
		s_context_format = strs;
	}

	/// <summary>
	/// Format arguments for the accept button of the next dialog whose texts are set; used once.
	/// </summary>
	public static void SetButtonAcceptFormatString(string[] strs)
	{
		s_accept_format = strs;
	}

	public WindowResponse.Reply Reply { get { return m_reply; } }

	/// <summary>
	/// No sound is played for the answer buttons when true.
	/// </summary>
	public bool IsButtonSEDisable { get; set; }

	public void SetDelegate(Action opened, Action<WindowResponse.Reply> closed)
	{
		m_opened = opened;
		m_closed = closed;
	}

	public void SetTexts(Type dialog_type, string context, string title, string btn_accept, string btn_deny = "", NGUIText.Alignment alignment = NGUIText.Alignment.Left)
	{
		if (s_context_format != null) {
			context = string.Format(context, s_context_format);
			s_context_format = null;
		}
		if (s_accept_format != null) {
			btn_accept = string.Format(btn_accept, s_accept_format);
			s_accept_format = null;
		}
		m_text.text = context;
		m_text.alignment = alignment;

		NGUITools.SetActiveChildren(m_buttons.gameObject, false);

		DialogDetail detail = null;
		if (dialog_type == Type.NoYes) detail = m_noYes;
		else if (dialog_type == Type.YesNo) detail = m_yesNo;
		else if (dialog_type == Type.Confirm) detail = m_confirm;
		else detail = m_system;

		m_window_title = title;
		m_enable_x_button = detail.m_enable_cancel;

		SetWindow(m_window);
		detail.Initialize(OnReplied, btn_accept, btn_deny);
	}

	protected override void OnReplied(WindowResponse.Reply rep)
	{
		if (!IsButtonSEDisable && rep == WindowResponse.Reply.Accept) {
			SeManager.PlaySelect();
		} else if (!IsButtonSEDisable && rep == WindowResponse.Reply.Deny) {
			SeManager.PlayCancel();
		}
		m_reply = rep;
		Close();
	}

	protected override void OnOpend()
	{
		if (m_opened != null) {
			m_opened();
		}
	}

	protected override void OnClosed()
	{
		Action<WindowResponse.Reply> closed = m_closed;
		m_closed = null;
		if (closed != null) {
			closed(m_reply);
		}
		DestroyWindow();
	}
}
