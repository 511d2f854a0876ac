/*
 * Shows a localized No/Yes quit dialog above the other UI, quits the application when the player
 * answers Yes, and returns the opened dialog to the caller.
 */
using UnityEngine;

#region CONFIRM_DIALOG

/// <summary>
/// アプリ終了確認ダイアログ
/// </summary>
public class ApplicationQuitConfirmDialog : MonoBehaviour
{
	/// <summary>
	/// ダイアログ開く
	/// </summary>
	public static DialogBase Open()
	{
		DialogBase dialog = DialogMessage.Open(type: DialogBase.Type.NoYes,
			message: Localization.Get("APPLICATION_QUIT_CONFIRM"),
			title: Localization.Get("APPLICATION_QUIT_TITLE"),
			yesButtonText: Localization.Get("DIALOG_BUTTON_YES"),
			noButtonText: Localization.Get("DIALOG_BUTTON_NO"),
			yesButtonCallback: null,
			noButtonCallback: (rep) =>
			{
				// The reply arrives in the callback passed as noButtonCallback, and only a Yes
				// reply quits.
				if (rep == WindowResponse.Reply.Yes) {
					Application.Quit();
				}
			},
			alignment: NGUIText.Alignment.Left,
			targetSide: UIAnchor.Side.Center,
			panelType: PANEL_TYPE.UI_SYSTEM,	// 大きなパネルでの階層
			isNoYesBtnSEDisable: true);// 表示しているUIの階層関係なく、一番上に表示されるよう

		dialog.m_window.AndroidBackKeyDelegate = () =>
		{
			// The Android back key becomes an OnClickClose message to the window, and
			// DontRequireReceiver stops an error when no component receives it.
			dialog.m_window.SendMessage("OnClickClose", dialog.gameObject, SendMessageOptions.DontRequireReceiver);
		};

		return dialog;
	}
}

#endregion CONFIRM_DIALOG
