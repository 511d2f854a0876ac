/*
 * Opens a dialog listing a pack's lineup, explanation and rates under a localized title, and
 * destroys the window when it is closed, so each Open builds a new one.
 */
using UnityEngine;

public class GachaItemPreviewWindow : WindowContentBase
{
	public GachaItemPreviewList list;

	protected override void OnClosed()
	{
		base.OnClosed();
		this.DestroyWindow();
	}

	public static GachaItemPreviewWindow Open(SvGachaPack pack)
	{
		string tp = "Assets/Resources/Prefabs/Interfaces/Gacha/gacha_hero_preview_window.prefab";
		GachaItemPreviewWindow gachaItemPreviewWindow = WindowBase.Create<GachaItemPreviewWindow>(tp, PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		gachaItemPreviewWindow.list.SetItems(pack.lineup_list);
		gachaItemPreviewWindow.list.SetExplanation(pack.explanation);
		gachaItemPreviewWindow.list.SetRate(pack.probability);
		gachaItemPreviewWindow.SetTitle(Localization.Get("GACHA_LIENUP_TITLE"));
		return gachaItemPreviewWindow;
	}
}
