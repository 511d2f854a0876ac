using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One deck (fleet) shown as the icons of its ships' heroes in a grid, as the league screens show a
/// player's parties and a replay's decks.
/// </summary>
public class UIDeckList : MonoBehaviour
{
	[SerializeField] private UIGrid m_ui_grid;

	private List<HeroIcon> m_hero_icon_list = new List<HeroIcon>();

	/// <summary>Shows the heroes of the deck's ships; a ship without soldiers shows nothing.</summary>
	public void Set(SvShipAllData[] deck)
	{
		gameObject.SetActive(true);
		if (deck == null)
		{
			return;
		}
		foreach (SvShipAllData ship in deck)
		{
			if (ship == null || ship.soldiers == null)
			{
				continue;
			}
			foreach (SvSoldierTeamObj soldier in ship.soldiers)
			{
				if (soldier == null || soldier.hero == null)
				{
					continue;
				}
				HeroIcon hero_icon = HeroIcon.Create();
				hero_icon.SetHero(soldier.hero, HeroUtil.IsAwoken((HeroAwakeningTypeDef)soldier.hero.awakening_type), 0, 0f);
				hero_icon.gameObject.transform.parent = m_ui_grid.gameObject.transform;
				hero_icon.gameObject.transform.localScale = Vector3.one;
				hero_icon.gameObject.transform.localPosition = Vector3.zero;
				hero_icon.GetButton().enabled = false;
				hero_icon.SetActiveCollider(false);
				m_hero_icon_list.Add(hero_icon);
			}
		}
		m_ui_grid.repositionNow = true;
	}

	public void Clear()
	{
		foreach (HeroIcon hero_icon in m_hero_icon_list)
		{
			Object.Destroy(hero_icon.gameObject);
		}
		m_hero_icon_list.Clear();
	}
}
