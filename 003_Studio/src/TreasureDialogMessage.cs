/*
 * Shows a treasure dialog with a details button. The static Open overloads go from a dialog kind
 * to its table row, then to localized strings, then to a prefab instance. SetTexts fills the text,
 * picks the button layout by dialog type and configures the window. The details button opens a web
 * view inside a "treasure_details" UI group, which is cleared when the view closes.
 */
using UnityEngine;
using System;


public class TreasureDialogMessage : DialogBase
{
	// ボタン
	[SerializeField] UIEventListener	m_treasure_details;
	public void Start()
	{
		m_treasure_details.onClick = OnClickTreasureDetails;
		m_treasure_details.gameObject.SetActive(true);
	}

	private void OnClickTreasureDetails(GameObject go) {
	
		// Creating inside the group lets ClearGroup remove exactly what Create made.
		UIManager.BeginGroup("treasure_details");
		GameObject dialog = UIManager.Create("Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Common/treasure_details", PANEL_TYPE.UI_DIALOG);
		UIManager.EndGroup();
 
		TreasureWebView treasureDetailWindow = dialog.GetComponent<TreasureWebView>();
		treasureDetailWindow.eventClose = () => {
					UIManager.ClearGroup("treasure_details");
				};

	}


	public static DialogBase Open(DIALOG_KIND kind, Action opened, Action<WindowResponse.Reply> closed)
	{
		UIDialogData d = DataTableManager.GetData<UIDialogData>((int)kind);
		// An unknown kind returns null, so callers must check the result.
		if (d == null) return null;

		return Open(d, opened, closed);
	}

	public static DialogBase Open(UIDialogData dialog_data, Action opened, Action<WindowResponse.Reply> closed, bool localize = true, UIAnchor.Side side = UIAnchor.Side.Center, PANEL_TYPE panel = PANEL_TYPE.UI_DIALOG, bool open_default = true)
	{
		string deny = string.Empty;
		// The deny text is localized even when localize is false, and stays empty if none is set.
		if (!string.IsNullOrEmpty(dialog_data.btn_txt_deny)) deny = Localization.Get(dialog_data.btn_txt_deny);
		string context = dialog_data.context, title = dialog_data.title, accept = dialog_data.btn_txt_accept;
		if (localize)
		{
			context = Localization.Get(context);
			title = Localization.Get(title);
			accept = Localization.Get(accept);
		}

		return Open(dialog_data.dialog_type, context, title, accept, deny, opened, closed, dialog_data.alignment, side, panel, open_default);
	}

	public static DialogBase Open(Type dialog_type, string context, string title, string btn_accept, string btn_deny, Action opened, Action<WindowResponse.Reply> closed, NGUIText.Alignment alignment = NGUIText.Alignment.Left, UIAnchor.Side side = UIAnchor.Side.Center, PANEL_TYPE panel = PANEL_TYPE.UI_DIALOG, bool open_default = true)
	{
		string path = "Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Common/treasure_dialog.prefab";
		// The prefab's DialogBase must be a TreasureDialogMessage, because it is cast to that type
		// for SetTexts.
		var dialog = WindowBase.Create<DialogBase>(path, panel, side);

		dialog.SetDelegate(opened, closed);
		((TreasureDialogMessage)dialog).SetTexts(dialog_type, context, title, btn_accept, btn_deny, alignment);

		// With open_default false the caller gets a configured but unopened dialog.
		if (open_default) dialog.Open();

		return dialog;
	}
	
	public void SetTexts(Type dialog_type, string context, string title, string btn_accept, string btn_deny = "", NGUIText.Alignment alignment = NGUIText.Alignment.Left)
	{
		m_text.text = context;
		m_text.alignment = alignment;

		// All button children are hidden before the chosen layout is initialized.
		NGUITools.SetActiveChildren(m_buttons.gameObject, false);

		DialogDetail detail = null;
		// Any type other than NoYes, YesNo or Confirm uses the system layout.
		if (dialog_type == Type.NoYes) detail = m_noYes;
		else if (dialog_type == Type.YesNo) detail = m_yesNo;
		else if (dialog_type == Type.Confirm) detail = m_confirm;
		else detail = m_system;

		m_window_title			= title;
		m_enable_x_button		= detail.m_enable_cancel;

		SetWindow(m_window);
		detail.Initialize(OnReplied, btn_accept, btn_deny);
	}

}
