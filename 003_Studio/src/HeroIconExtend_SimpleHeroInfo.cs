using UnityEngine;

/// <summary>
/// Hero icon: a tap (or a long press) opens the hero's info window. The player's own hero shows
/// with its crew and skills; another's (no user data) by its hero id, level and rarity.
/// </summary>
[RequireComponent(typeof(HeroIcon))]
public class HeroIconExtend_SimpleHeroInfo : IconExtend
{
	/// <summary>
	/// Read once in Start.
	/// </summary>
	public bool openByLongPush = true;
	/// <summary>
	/// Set by the icon; the hero info window has one layout, with its close button only.
	/// </summary>
	public bool windowWithConfirmButton;

	private HeroIcon target;
	private HeroInfoWindow m_window;

	private void Start()
	{
		target = GetComponent<HeroIcon>();
		if (openByLongPush) {
			target.eventLongPush = _ => OpenHeroInfo();
		} else {
			target.eventClicked = _ => OpenHeroInfo();
		}
	}

	private void OpenHeroInfo()
	{
		if (m_window == null) {
			m_window = HeroInfoWindow.Create();
		}
		SvUserHeroData hero = target.UserData;
		if (hero != null && UserDataManager.Heroes.ContainsKey(hero.user_hero_id)) {
			m_window.OpenWindow(hero.user_hero_id);
		} else if (hero != null) {
			m_window.OpenWindow(hero.hero_id, target.Awoken, hero.job_level, hero.level, hero.rarity);
		} else if (target.SvData != null) {
			m_window.OpenWindow(target.SvData.id, target.Awoken, 0, target.Level, target.Rarity);
		}
	}
}
