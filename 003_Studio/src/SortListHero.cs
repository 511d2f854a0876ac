using System;
using UnityEngine;

/// <summary>
/// Compares user hero records for sorting. Heroes the optional callback marks unselectable always
/// go last, then the chosen condition decides. Ties and unhandled conditions fall to color rank and
/// then to user_hero_id ascending.
/// </summary>
public class SortListHero
{
	public enum HeroSortCondition
	{
		SORT_CONDITION_HERO_RARITY = 0,
		SORT_CONDITION_HERO_GOT = 1,
		SORT_CONDITION_HERO_ID = 2,
		SORT_CONDITION_HERO_TYPE = 3,
		SORT_CONDITION_HERO_LEVEL = 4,
		SORT_CONDITION_HERO_HP = 5,
		SORT_CONDITION_HERO_ATTACK = 6,
		SORT_CONDITION_HERO_FIRE_SKILL = 7,
		SORT_CONDITION_HERO_FIRE_INTERVAL = 8
	}

	protected HeroSortCondition m_hero_sort_condition;

	/// <summary>
	/// Null means every hero is selectable.
	/// </summary>
	private Func<SvUserHeroData, bool> m_unable_select_callback;

	/// <summary>
	/// Casts without a range check; a value outside the enum acts like an unhandled condition and
	/// uses the color fallback.
	/// </summary>
	public void SortContidition(int condition)
	{
		m_hero_sort_condition = (HeroSortCondition)condition;
	}

	public void UnableSelectCallback(Func<SvUserHeroData, bool> unable_select_callback)
	{
		m_unable_select_callback = unable_select_callback;
	}

	public virtual int CompareFunc(SvUserHeroData hero_a, SvUserHeroData hero_b)
	{
		bool unableSelect = GetUnableSelect(hero_a);
		bool unableSelect2 = GetUnableSelect(hero_b);
		if (unableSelect && unableSelect2)
		{
			return 0;
		}
		if (unableSelect && !unableSelect2)
		{
			return 1;
		}
		if (!unableSelect && unableSelect2)
		{
			return -1;
		}
		// Most conditions sort descending by subtracting a from b, while HERO_ID sorts ascending.
		// For levels 30 and 45, b minus a gives 15, so the level-45 hero comes first. HERO_GOT
		// returns at once, rarity ties compare level next, and HERO_TYPE has no case, so it goes
		// straight to the color comparison.
		switch (m_hero_sort_condition)
		{
		case HeroSortCondition.SORT_CONDITION_HERO_LEVEL:
			if (hero_a.level != hero_b.level)
			{
				return hero_b.level - hero_a.level;
			}
			break;
		case HeroSortCondition.SORT_CONDITION_HERO_ID:
			if (hero_a.hero_id != hero_b.hero_id)
			{
				return hero_a.hero_id - hero_b.hero_id;
			}
			break;
		case HeroSortCondition.SORT_CONDITION_HERO_RARITY:
			if (hero_a.rarity != hero_b.rarity)
			{
				return hero_b.rarity - hero_a.rarity;
			}
			if (hero_a.level != hero_b.level)
			{
				return hero_b.level - hero_a.level;
			}
			break;
		case HeroSortCondition.SORT_CONDITION_HERO_HP:
			if (hero_a.hp != hero_b.hp)
			{
				return hero_b.hp - hero_a.hp;
			}
			break;
		case HeroSortCondition.SORT_CONDITION_HERO_ATTACK:
			if (hero_a.atk != hero_b.atk)
			{
				return hero_b.atk - hero_a.atk;
			}
			break;
		case HeroSortCondition.SORT_CONDITION_HERO_FIRE_SKILL:
			if (hero_a.cannon_skill != hero_b.cannon_skill)
			{
				return hero_b.cannon_skill - hero_a.cannon_skill;
			}
			break;
		case HeroSortCondition.SORT_CONDITION_HERO_FIRE_INTERVAL:
			if (hero_a.cannon_interval != hero_b.cannon_interval)
			{
				return hero_b.cannon_interval - hero_a.cannon_interval;
			}
			break;
		case HeroSortCondition.SORT_CONDITION_HERO_GOT:
			if (hero_a.user_hero_id > hero_b.user_hero_id)
			{
				return 1;
			}
			if (hero_a.user_hero_id == hero_b.user_hero_id)
			{
				return 0;
			}
			return -1;
		}
		// A hero's color indexes COLOR_TYPE_ORDER and a lower rank sorts first: color 0 has rank 6
		// and color 4 has rank 1, so color-4 heroes lead.
		int num = SortColor.COLOR_TYPE_ORDER[BaseDataManager.GetBaseData().heroList[hero_a.hero_id].color];
		int num2 = SortColor.COLOR_TYPE_ORDER[BaseDataManager.GetBaseData().heroList[hero_b.hero_id].color];
		if (num == num2)
		{
			if (hero_a.user_hero_id > hero_b.user_hero_id)
			{
				return 1;
			}
			if (hero_a.user_hero_id == hero_b.user_hero_id)
			{
				return 0;
			}
			return -1;
		}
		return num - num2;
	}

	protected bool GetUnableSelect(SvUserHeroData data)
	{
		if (m_unable_select_callback == null)
		{
			return false;
		}
		return m_unable_select_callback(data);
	}
}
