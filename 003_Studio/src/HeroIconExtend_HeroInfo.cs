using System;
using UnityEngine;

/// <summary>
/// Hero icon: a tap (or a long push) opens the hero info window for the icon's hero.
/// </summary>
[RequireComponent(typeof(HeroIcon))]
public class HeroIconExtend_HeroInfo : IconExtend
{
	/// <summary>
	/// Read once in Start.
	/// </summary>
	public bool openByLongPush = true;
	public bool enableLockButton = true;
	public Action onCloseHeroWindow;			// ウインドウを閉じたときに走るイベント

	private HeroIcon target;

	private void Start()
	{
		target = GetComponent<HeroIcon>();

		if (openByLongPush) {
			target.eventLongPush = _ => OpenHeroInfo();
		} else {
			target.eventClicked = _ => OpenHeroInfo();
		}
	}

	/// <summary>
	/// One hero info window is shared; a player's hero opens with its own data, any other with
	/// the icon's hero, level and awakening.
	/// </summary>
	private void OpenHeroInfo()
	{
		HeroInfoWindow window = HeroInfoWindow.Instance;
		if (window == null) {
			window = HeroInfoWindow.Create();
		}
		if (target.UserData != null) {
			window.OpenWindow(target.UserData.user_hero_id, onCloseHeroWindow);
		} else {
			window.OpenWindow(target.SvData.id, target.Awoken, 0, target.Level, target.Rarity, onCloseHeroWindow);
		}
	}
}
