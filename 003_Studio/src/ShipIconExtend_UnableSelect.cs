using System;
using UnityEngine;

using BitEnumExtension;

/// <summary>
/// Greys a ship icon out for the first reason set among its Situation flags, with the reason on
/// its state label, as the hero icon does; it stays enabled only while a reason applies.
/// </summary>
[RequireComponent(typeof(ShipIcon))]
public class ShipIconExtend_UnableSelect : IconExtend_UnableSelect
{
	[Flags]
	public enum Situation
	{
		None					= 0,
		SortieSelectNoMore		= 1 << 0,	// 出撃数が上限
		SortieSelectNoMoreType	= 1 << 1,	// その種別の出撃数が上限
		AnotherDeck				= 1 << 2,	// 別デッキ選択済み
		GvgDeck					= 1 << 3,	// GvG防衛デッキ登録中
		GvgSortie				= 1 << 4,	// GvG出撃済み
	}

	public Situation situation;

	public override void Apply()
	{
		bool enable_extend = false;
		foreach (Situation case_of in BitEnum.ToEnumArray<Situation>(situation)) {
			string reason = null;
			if (case_of == Situation.SortieSelectNoMore || case_of == Situation.SortieSelectNoMoreType) {
				reason = "NO_SELECT_SHIPS";
			} else if (case_of == Situation.AnotherDeck) {
				reason = "SORTIE_SELECT_ICON_ANOTHER_DECK";
			} else if (case_of == Situation.GvgDeck) {
				reason = "HERO_ICON_GVG_ON_DEFENSE";
			} else if (case_of == Situation.GvgSortie) {
				reason = "HERO_ICON_ALREADY_SORTIE";
			}
			if (reason != null) {
				DisableButton();
				target.m_state_label.text = Localization.Get(reason);
				enable_extend = true;
				break;
			}
		}
		this.enabled = enable_extend;
	}
}
