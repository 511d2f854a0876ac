using System;
using UnityEngine;

/// <summary>
/// The common message dialog: opens a DialogBase in a window from a dialog table row, a
/// UIDialogData or plain texts, and hands the reply to the closed callback.
/// </summary>
public class DialogMessage : DialogBase
{
	private const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Common/dialog_message.prefab";

	/// <summary>
	/// Returns null when the table has no row for this kind.
	/// </summary>
	public static DialogBase Open(DIALOG_KIND kind, Action opened, Action<WindowResponse.Reply> closed)
	{
		UIDialogData d = DataTableManager.GetData<UIDialogData>((int)kind);
		if (d == null) return null;

		return Open(d, opened, closed);
	}

	public static DialogBase Open(UIDialogData dialog_data, Action opened = null, Action<WindowResponse.Reply> closed = null, bool localize = true, UIAnchor.Side side = UIAnchor.Side.Center, PANEL_TYPE panel = PANEL_TYPE.UI_DIALOG, bool open_default = true)
	{
		string deny = string.Empty;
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
		var dialog = WindowBase.Create<DialogBase>(PREFAB_PATH, panel, side);

		dialog.SetDelegate(opened, closed);
		dialog.SetTexts(dialog_type, context, title, btn_accept, btn_deny, alignment);

		if (open_default) dialog.Open();

		return dialog;
	}

	/// <summary>
	/// The yes callback gets an Accept reply; every other reply, and Accept too when there is no
	/// yes callback, goes to the no callback.
	/// </summary>
	public static DialogBase Open(Type type, string message, string title, string yesButtonText, string noButtonText,
		Action<WindowResponse.Reply> yesButtonCallback, Action<WindowResponse.Reply> noButtonCallback,
		NGUIText.Alignment alignment, UIAnchor.Side targetSide, PANEL_TYPE panelType, bool isNoYesBtnSEDisable)
	{
		Action<WindowResponse.Reply> closed = (rep) =>
		{
			if (rep == WindowResponse.Reply.Accept && yesButtonCallback != null) {
				yesButtonCallback(rep);
			} else if (noButtonCallback != null) {
				noButtonCallback(rep);
			}
		};
		var dialog = Open(type, message, title, yesButtonText, noButtonText, (Action)null, closed, alignment, targetSide, panelType, false);
		dialog.IsButtonSEDisable = isNoYesBtnSEDisable;
		dialog.Open();
		return dialog;
	}
}
