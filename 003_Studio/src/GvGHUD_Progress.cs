/*
 * Serializable sub-panel of GvGHUD that shows each guild's name, points and remaining ships, plus
 * the current phase. Awake blanks the labels, and SetProgress fills both sides from
 * GvGGuildDataWork, summing member stamina into the ship counts. SetPhase picks the phase text and
 * background sprite, and DeactivateEnemySide hides the enemy half and the vs label.
 */
using UnityEngine;
using System;

[Serializable]
public class GvGHUD_Progress
{
	[SerializeField]
	private UILabel myPoint;
	[SerializeField]
	private UILabel enemyPoint;
	[SerializeField]
	private UILabel myGuildName;
	[SerializeField]
	private UILabel enemyGuildName;
	[SerializeField]
	private UICustomLabel myDeckNum;
	[SerializeField]
	private UICustomLabel enemyDeckNum;
	[SerializeField]
	private UILabel vs;
	[SerializeField]
	private UILabel phaseLabel;
	[SerializeField]
	private UISprite phaseBg;

	[SerializeField]
	private Transform enemySide;

	public void Awake()
	{
		this.myPoint.text = string.Empty;
		this.myDeckNum.text = string.Empty;
		this.myGuildName.text = string.Empty;
		this.enemyPoint.text = string.Empty;
		this.enemyGuildName.text = string.Empty;
		this.enemyDeckNum.text = string.Empty;
		this.vs.text = string.Empty;
		this.phaseLabel.text = string.Empty;
	}

	public void SetPhase(int phase)
	{
		string phase_label = string.Empty;
		// A phase outside 1–3 leaves the label empty and keeps the previous background sprite.
		switch(phase)
		{
		case 1:
			phase_label = Localization.Get("GVG_PHASE_PROVISION");
			phaseBg.spriteName = "gvg_phase_txt_bg_01";
			break;
		case 2:
			phase_label = Localization.Get("GVG_PHASE_BATTLE");
			phaseBg.spriteName = "gvg_phase_txt_bg_02";
			break;
		case 3:
			phase_label = Localization.Get("GVG_PHASE_RESULT");
			phaseBg.spriteName = "gvg_phase_txt_bg_03";
			break;
		}
		this.phaseLabel.text = phase_label;
	}

	public void SetProgress(GvGGuildDataWork my_guild, GvGGuildDataWork enemy_guild)
	{
		vs.text = Localization.Get("GVG_MAP_VS");

		myGuildName.text = my_guild.GuildName;
		enemyGuildName.text = enemy_guild.GuildName;

		int my_max, my_current;
		int enemy_max, enemy_current;

		string point_str = my_guild.PointNumerator.ToString();
		myPoint.text = string.Format("{0}", point_str);

		point_str = enemy_guild.PointNumerator.ToString();
		enemyPoint.text = string.Format("{0}", point_str);

		// Example: members with stamina 3 of 5 and 2 of 5 give current 5 and max 10, formatted
		// with current first, then max.
		GetAttackNum(my_guild.members, out my_max, out my_current);
		myDeckNum.SetTagText(string.Format(Localization.Get("GVG_MAP_SHIP_LEFT"), my_current, my_max));

		GetAttackNum(enemy_guild.members, out enemy_max, out enemy_current);
		enemyDeckNum.SetTagText(string.Format(Localization.Get("GVG_MAP_SHIP_LEFT"), enemy_current, enemy_max));
	}

	/// <summary>
	/// Sums point_max and point_robbed over all locations. A null array yields zero for both.
	/// </summary>
	private void GetTreasurePoint(SvGvGLocation[] locations, out int max, out int robbed)
	{
		max = 0;
		robbed = 0;
		if(locations != null)
		{
			foreach(var loc in locations)
			{
				max += loc.point_max;
				robbed += loc.point_robbed;
			}
		}
	}

	/// <summary>
	/// A null member array yields 0 for both max and current.
	/// </summary>
	private void GetAttackNum(SvGvgMember[] members, out int max, out int current)
	{
		max = 0;
		current = 0;
		if(members != null)
		{
			foreach(var mem in members)
			{
				max += mem.stamina_max;
				current += mem.stamina_crnt;
			}
		}
	}

	public void DeactivateEnemySide()
	{
		this.enemySide.gameObject.SetActive(false);
		this.vs.gameObject.SetActive(false);
	}
}
