using UnityEngine;

/// <summary>
/// Adds two keys ahead of the base hero comparison. Under the EVENT condition, a higher event
/// special point comes first. Unless the ship color is 4, heroes whose color matches the ship go
/// ahead of the rest.
/// </summary>
public class SortListHeroSortieSelect : SortListHero
{
	public new enum HeroSortCondition
	{
		SORT_CONDITION_HERO_RARITY = 0,
		SORT_CONDITION_HERO_GOT = 1,
		SORT_CONDITION_HERO_ID = 2,
		SORT_CONDITION_HERO_TYPE = 3,
		SORT_CONDITION_HERO_LEVEL = 4,
		SORT_CONDITION_HERO_HP = 5,
		SORT_CONDITION_HERO_ATTACK = 6,
		SORT_CONDITION_HERO_FIRE_SKILL = 7,
		SORT_CONDITION_HERO_FIRE_INTERVAL = 8,
		SORT_CONDITION_HERO_EVENT = 9
	}

	private int m_ship_color;

	public void SetShipColor(SvShipAllData ship)
	{
		m_ship_color = BaseDataManager.GetBaseData().shipList[ship.ship_id].color;
	}

	public override int CompareFunc(SvUserHeroData hero_a, SvUserHeroData hero_b)
	{
		// The new value 9 is compared by casting to the base enum; the base switch has no case for
		// it, so ties there reach the color fallback.
		if (m_hero_sort_condition == (SortListHero.HeroSortCondition)HeroSortCondition.SORT_CONDITION_HERO_EVENT)
		{
			int eventSpecialPoint = HeroUtil.GetEventSpecialPoint(hero_a.hero_id);
			int eventSpecialPoint2 = HeroUtil.GetEventSpecialPoint(hero_b.hero_id);
			if (eventSpecialPoint != eventSpecialPoint2)
			{
				return eventSpecialPoint2 - eventSpecialPoint;
			}
		}
		if (m_ship_color != 4)
		{
			int num = ((BaseDataManager.GetBaseData().heroList[hero_a.hero_id].color != m_ship_color) ? 0 : 1);
			int num2 = ((BaseDataManager.GetBaseData().heroList[hero_b.hero_id].color != m_ship_color) ? 0 : 1);
			if (num != num2)
			{
				return num2 - num;
			}
		}
		return base.CompareFunc(hero_a, hero_b);
	}
}
