using System;
using UnityEngine;

/// <summary>
/// A message dialog with a check box under its text ("don't ask again"): each change of the box
/// goes to the check delegate at once, the button reply to the closed delegate as in DialogMessage.
/// </summary>
public class CheckBoxDialog : DialogBase
{
	private const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Common/dialog_checkbox.prefab";

	public UIToggle m_check;
	public UILabel m_check_label;

	private Action<bool> m_check_changed = null;

	public static CheckBoxDialog Open(UIDialogData dialog_data, Action opened, Action<WindowResponse.Reply> closed,
		Action<bool> check_changed, string check_text, bool check_default,
		UIAnchor.Side side = UIAnchor.Side.Center, PANEL_TYPE panel = PANEL_TYPE.UI_DIALOG, bool open_default = true)
	{
		var dialog = WindowBase.Create<CheckBoxDialog>(PREFAB_PATH, panel, side);

		dialog.SetDelegate(opened, closed);
		dialog.SetTexts(dialog_data.dialog_type, dialog_data.context, dialog_data.title, dialog_data.btn_txt_accept, dialog_data.btn_txt_deny, dialog_data.alignment);
		dialog.SetCheck(check_text, check_default, check_changed);

		if (open_default) dialog.Open();

		return dialog;
	}

	void SetCheck(string text, bool value, Action<bool> changed)
	{
		m_check_label.text = text;
		m_check.value = value;
		m_check_changed = changed;
		EventDelegate.Add(m_check.onChange, OnCheckChanged);
	}

	void OnCheckChanged()
	{
		if (m_check_changed != null) {
			m_check_changed(m_check.value);
		}
	}
}
