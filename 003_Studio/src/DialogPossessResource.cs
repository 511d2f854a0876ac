using System;
using UnityEngine;

/// <summary>
/// A message dialog that also shows how much of a resource the player holds (gems, gold, an
/// item...), for the player to weigh a spending before answering.
/// </summary>
public class DialogPossessResource : DialogBase
{
	private const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Common/dialog_possess_resource.prefab";

	public UILabel m_possess;

	/// <param name="item_def">The kind of the resource held, as in the item definitions (3: gems).</param>
	/// <param name="possess">How much of it the player holds.</param>
	public static DialogBase Open(UIDialogData dialog_data, Action opened, Action<WindowResponse.Reply> closed, int item_def, int possess,
		bool localize = true, UIAnchor.Side side = UIAnchor.Side.Center, PANEL_TYPE panel = PANEL_TYPE.UI_DIALOG, bool open_default = true)
	{
		string deny = string.Empty;
		if (!string.IsNullOrEmpty(dialog_data.btn_txt_deny)) deny = localize ? Localization.Get(dialog_data.btn_txt_deny) : dialog_data.btn_txt_deny;
		string context = dialog_data.context, title = dialog_data.title, accept = dialog_data.btn_txt_accept;
		if (localize)
		{
			context = Localization.Get(context);
			title = Localization.Get(title);
			accept = Localization.Get(accept);
		}

		var dialog = WindowBase.Create<DialogPossessResource>(PREFAB_PATH, panel, side);
		dialog.SetDelegate(opened, closed);
		dialog.SetTexts(dialog_data.dialog_type, context, title, accept, deny, dialog_data.alignment);
		if (dialog.m_possess != null)
		{
			dialog.m_possess.text = IconTagDef.Get_24(item_def, 0) + SimFunc.GetResourcesStr(possess);
		}

		if (open_default) dialog.Open();

		return dialog;
	}
}
