/*
 * Shows semi-pickup heroes as a grid of clickable icons over a background that grows with the row
 * count. AddItem records each entry and places a new icon in the grid, AdjustBgSize resizes the
 * background once all icons are added, and a click opens a hero window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GachaItemPreviewIconTable : MonoBehaviour
{
	[SerializeField]
	private UIGrid m_grid;

	[SerializeField]
	private UISprite m_bg;

	private int default_bg_height;

	private List<SvGachaLineup> m_lineup = new List<SvGachaLineup>();

	private void Awake()
	{
		// The starting height covers one row; AdjustBgSize adds to this value and never to the
		// current height.
		this.default_bg_height = this.m_bg.height;
	}

	public void AddItem(SvGachaLineup lineup)
	{
		this.m_lineup.Add(lineup);
		HeroIcon heroIcon = HeroIcon.Create();
		heroIcon.transform.parent = base.transform.parent;
		int hero_id = lineup.hero_data.hero_id;
		heroIcon.SetHero(hero_id, lineup.hero_data.level, HeroUtil.IsAwoken(hero_id), HeroUtil.GetEventSpecialPoint(hero_id), HeroUtil.GetEventSpecialExp(hero_id), false);
		heroIcon.SetActiveCollider(true);
		heroIcon.eventClicked = new Action<IconBase>(this.OnClick_Icon);
		this.m_grid.AddChild(heroIcon.transform);
		heroIcon.SetDepth(this.m_bg);
		heroIcon.transform.localScale = Vector3.one;
	}

	public void AdjustBgSize()
	{
		// Rows are rounded up: 7 entries at 5 per line give 1 + 1 = 2 rows, so the background
		// becomes the default height plus one cellHeight.
		int num = this.m_lineup.Count / this.m_grid.maxPerLine;
		num += ((0 >= this.m_lineup.Count % this.m_grid.maxPerLine) ? 0 : 1);
		if (1 < num)
		{
			int num2 = (int)this.m_grid.cellHeight * (num - 1);
			this.m_bg.height = this.default_bg_height + num2;
		}
		else
		{
			this.m_bg.height = this.default_bg_height;
		}
	}

	private void OnClick_Icon(IconBase icon)
	{
		HeroIcon heroIcon = (HeroIcon)icon;
		bool flag = HeroUtil.IsAwoken(heroIcon.SvData.id);
		// Opens the window with the icon's own id, rarity and level.
		ChatHeroWindow.CreateAndOpen(heroIcon.SvData.id, heroIcon.Rarity, heroIcon.Level, 0, flag, 0, true);
	}
}
