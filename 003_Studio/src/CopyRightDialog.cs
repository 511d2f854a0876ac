/*
 * Shows the license text in a dialog. OpenDialog builds the window from its prefab, Setup fills
 * it, and Open then shows it. Setup sets the title, recolors the text and scrolls to the top. The
 * close button plays the select sound and closes the dialog, and OnClosed destroys the window, so
 * each call builds a new instance.
 */
using UnityEngine;


public class CopyRightDialog : WindowContentBase
{
	[SerializeField]
	private TextAsset m_license_text;
	[SerializeField]
	private UILabel m_text;
	[SerializeField]
	private UIEventListener m_close_button;
	[SerializeField]
	private UIScrollView m_scroll_view;

	/// <summary>
	/// セットアップ
	/// </summary>
	public void Setup() {
		SetTitle(Localization.Get("OPTION_COPYRIGHT"));
		m_close_button.onClick = OnClose;

		var str = m_license_text.text;
		ColorCode.ApplyColor_String(ref str, ColorType.JackBlack);
		m_text.text = str;

		// Pivoting the content at the top before ResetPosition makes the view start at the first
		// line of the text.
		m_scroll_view.contentPivot = UIWidget.Pivot.Top;
		m_scroll_view.ResetPosition();
	}

	/// <summary>
	/// 開いたときのコールバック
	/// </summary>
	protected override void OnOpend()
	{
		base.OnOpend();
	}

	/// <summary>
	/// 閉じたときのコールバック
	/// </summary>
	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyWindow();
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	private void OnClose(GameObject obj)
	{
		SeManager.PlaySelect();
		Close();
	}


	/// <summary>
	/// ライセンス表画面
	/// </summary>
	public static CopyRightDialog OpenDialog()
	{
		CopyRightDialog dlg = WindowBase.Create<CopyRightDialog>("Assets/Resources/Prefabs/Interfaces/Option/copyright_dialog.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, "dialog_copyright");
		dlg.Setup();
		dlg.Open();
		return dlg;
	}
}
