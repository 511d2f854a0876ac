/*
 * Sorts the children of an NGUI UIGrid. Sort in the base class installs the subclass CompareFunc
 * as the grid's onCustomSort and sets repositionNow, so the grid reorders its children with it
 * when it next repositions. Each subclass stores its own condition field, then calls base.Sort.
 * Its CompareFunc reads the icon component on each child Transform to get ship or hero data and
 * compares by the chosen stat, falling back to a color rank from COLOR_TYPE_ORDER and then to an
 * id. The hero subclasses add earlier steps: unselectable icons last, item icons first, or heroes
 * matching a ship color first.
 */
using UnityEngine;
using System;

public abstract class SortWorkBase
{
	public UIGrid m_grid;

	/// <summary>
	/// Maps a master color value, used as the index, to a rank, and lower ranks sort first: color 3
	/// gives rank 2 and color 0 gives rank 6, so color 3 leads.
	/// </summary>
	public int[] COLOR_TYPE_ORDER = {6, 5, 4, 2, 1, 3};

	public SortWorkBase(UIGrid grid)
	{
		m_grid = grid;
	}

	public virtual void Sort(int condition)
	{
		m_grid.onCustomSort = CompareFunc;
		m_grid.repositionNow = true;
	}

	protected abstract int CompareFunc(Transform a, Transform b);
}

public class SortWorkShip : SortWorkBase
{
	public enum ShipSortCondition
	{
		SORT_CONDITION_SHIP_GOT = 0,	
		SORT_CONDITION_SHIP_TYPE,
		SORT_CONDITION_SHIP_LEVEL,
		SORT_CONDITION_SHIP_HP,
	}
	
	public ShipSortCondition m_ship_sort_condition;

	public SortWorkShip(UIGrid grid) : base(grid)
	{}

	/// <summary>
	/// Stores the condition first so CompareFunc reads it when the grid re-sorts.
	/// </summary>
	public override void Sort(int condition)
	{
		m_ship_sort_condition = (ShipSortCondition)condition;
		base.Sort(condition);
	}

	protected override int CompareFunc(Transform a, Transform b)
	{
		SvShipAllData a_sv = GetUserShipData(a);
		SvShipAllData b_sv = GetUserShipData(b);

		// Cases use break rather than returning on a tie, so level and HP ties reach the shared
		// color ordering below; SORT_CONDITION_SHIP_TYPE has no case and goes straight there.
		switch( m_ship_sort_condition ) {
		case ShipSortCondition.SORT_CONDITION_SHIP_LEVEL:
			if( a_sv.level != b_sv.level )
				return b_sv.level - a_sv.level;
			break;
		case ShipSortCondition.SORT_CONDITION_SHIP_HP: {
			int a_hp = ShipUtil.CalcHP(a_sv);
			int b_hp = ShipUtil.CalcHP(b_sv);
			if( a_hp != b_hp )
				return b_hp - a_hp;
			break;
		}
		// Sorts by ascending key with no color step, so the smaller key comes first.
		case ShipSortCondition.SORT_CONDITION_SHIP_GOT:
			if( a_sv.key > b_sv.key )
				return 1;
			else if( a_sv.key == b_sv.key )
				return 0;
			else
				return -1;
		default:
			break;
		}

		// Color ranks sort ascending, and within one rank the smaller key leads.
		int w = COLOR_TYPE_ORDER[BaseDataManager.GetBaseData().shipList[a_sv.ship_id].color];
		int x = COLOR_TYPE_ORDER[BaseDataManager.GetBaseData().shipList[b_sv.ship_id].color];
		if( w == x ) {
			if( a_sv.key > b_sv.key )
				return 1;
			else if( a_sv.key == b_sv.key )
				return 0;
			else
				return -1;
		}

		return w - x;
	}

	/**
	 * UserShipDataを返す
	 */
	private SvShipAllData GetUserShipData(Transform t)
	{
		ShipIcon orig_icon = t.GetComponent<ShipIcon>();
		if (orig_icon != null)
		{
			return orig_icon.m_sv_ship_all_data;
		}
		return null;
	}
}

public class SortWorkHero : SortWorkBase
{
	public enum HeroSortCondition
	{
		SORT_CONDITION_HERO_GOT = 0,	
		SORT_CONDITION_HERO_ID,
		SORT_CONDITION_HERO_TYPE,
		SORT_CONDITION_HERO_LEVEL,
		SORT_CONDITION_HERO_RARITY,
		SORT_CONDITION_HERO_HP,
		SORT_CONDITION_HERO_ATTACK,
		SORT_CONDITION_HERO_FIRE_SKILL,
		SORT_CONDITION_HERO_FIRE_INTERVAL,
	}
	
	public HeroSortCondition m_hero_sort_condition;

	public bool UnableSelect = true;

	public SortWorkHero(UIGrid grid) : base(grid)
	{}

	public override void Sort(int condition)
	{
		m_hero_sort_condition = (HeroSortCondition)condition;
		base.Sort(condition);
	}

	protected override int CompareFunc(Transform a, Transform b)
	{
		// When this flag is on, an icon with an enabled IconExtend_UnableSelect goes after one
		// without it, and two such icons tie outright without comparing any stats.
		if(UnableSelect) {
			var unable_a = GetUnableSelect(a);
			var unable_b = GetUnableSelect(b);
			if(unable_a && unable_b)
				return 0;
			if(unable_a && !unable_b)
				return 1;
			if(!unable_a && unable_b)
				return -1;
		}

		SvUserHeroData a_sv = GetUserHeroData(a);
		SvUserHeroData b_sv = GetUserHeroData(b);

		switch( m_hero_sort_condition ) {
		case HeroSortCondition.SORT_CONDITION_HERO_LEVEL:
			if( a_sv.level != b_sv.level )
				return b_sv.level - a_sv.level;
			goto default;
		// Hero id is the only stat sorted ascending; SORT_CONDITION_HERO_TYPE has no case and uses
		// the color ordering in default.
		case HeroSortCondition.SORT_CONDITION_HERO_ID:
			if( a_sv.hero_id != b_sv.hero_id )
				return a_sv.hero_id - b_sv.hero_id;
			goto default;
		case HeroSortCondition.SORT_CONDITION_HERO_RARITY:
			if( a_sv.rarity != b_sv.rarity )
				return b_sv.rarity - a_sv.rarity;
			goto default;
		case HeroSortCondition.SORT_CONDITION_HERO_HP:
			if( a_sv.hp != b_sv.hp )
				return b_sv.hp - a_sv.hp;
			goto default;
		case HeroSortCondition.SORT_CONDITION_HERO_ATTACK:
			if( a_sv.atk != b_sv.atk )
				return b_sv.atk - a_sv.atk;
			goto default;
		case HeroSortCondition.SORT_CONDITION_HERO_FIRE_SKILL:
			if( a_sv.cannon_skill != b_sv.cannon_skill )
				return b_sv.cannon_skill - a_sv.cannon_skill;
			goto default;
		case HeroSortCondition.SORT_CONDITION_HERO_FIRE_INTERVAL:
			if( a_sv.cannon_interval != b_sv.cannon_interval )
				return b_sv.cannon_interval - a_sv.cannon_interval;
			goto default;
		// The smaller user_hero_id comes first, and the method returns without the color step.
		case HeroSortCondition.SORT_CONDITION_HERO_GOT:
			if( a_sv.user_hero_id > b_sv.user_hero_id )
				return 1;
			else if( a_sv.user_hero_id == b_sv.user_hero_id )
				return 0;
			else
				return -1;
		default:
			int w = COLOR_TYPE_ORDER[BaseDataManager.GetBaseData().heroList[a_sv.hero_id].color];
			int x = COLOR_TYPE_ORDER[BaseDataManager.GetBaseData().heroList[b_sv.hero_id].color];
			if( w == x ) {
				if( a_sv.user_hero_id > b_sv.user_hero_id )
					return 1;
				else if( a_sv.user_hero_id == b_sv.user_hero_id )
					return 0;
				else
					return -1;
			}
			return w - x;
		}
	}

	/// <summary>
	/// UserHeroDataを返す
	/// </summary>
	protected virtual SvUserHeroData GetUserHeroData(Transform t)
	{
		HeroIcon hero_icon = t.GetComponent<HeroIcon>();
		if (hero_icon != null)
		{
			return hero_icon.UserData;
		}
		return null;
	}

	/// <summary>
	/// 選択不可を取得
	/// </summary>
	protected bool GetUnableSelect(Transform t)
	{
		IconExtend_UnableSelect obj = t.GetComponent<IconExtend_UnableSelect>();
		return (obj && obj.enabled);
	}
}

/// <summary>
/// ヒーロータブ用
/// </summary>
public class SortWorkHeroTablist : SortWorkHero
{

	public SortWorkHeroTablist(UIGrid grid) : base(grid)
	{
	}

	/// <summary>
	/// Looks the hero up in UserDataManager.Heroes by the tab item's personal_id instead of reading
	/// it from a HeroIcon, so the parent's comparisons work on tab entries.
	/// </summary>
	protected override SvUserHeroData GetUserHeroData(Transform t)
	{
		SelectTabItemPart part = t.GetComponent<SelectTabItemPart>();
		if (part != null)
		{
			return UserDataManager.Heroes[part.m_tab_item_data.personal_id];
		}

		return null;
	}
}

public class SortWorkHeroCompose : SortWorkHero
{
	public SortWorkHeroCompose(UIGrid grid) : base(grid)
	{}

	/// <summary>
	/// Children with an ItemIcon always come before hero entries. Two items order by ascending
	/// category, then ascending id, and only pairs with no item use the hero comparison.
	/// </summary>
	protected override int CompareFunc(Transform a, Transform b)
	{
		ItemIcon item_a = a.GetComponent<ItemIcon>();
		ItemIcon item_b = b.GetComponent<ItemIcon>();
		if( item_a && item_b ) {
			if( item_a.SvData.category == item_b.SvData.category )
				return item_a.SvData.id - item_b.SvData.id;
			else
				return item_a.SvData.category - item_b.SvData.category;
		}
		else if(item_a && !item_b) {
			return -1;
		} else if(!item_a && item_b) {
			return 1;
		}
		return base.CompareFunc(a, b);
	}
}

public class SortWorkHeroSortieSelect : SortWorkHero
{

	int m_ship_color;

	public SortWorkHeroSortieSelect(UIGrid grid) : base(grid)
	{}

	/// <summary>
	/// ソート前に艦の情報をセット
	/// </summary>
	public void SetShipColor(SvShipAllData ship)
	{
		// Must run before sorting; until it does, m_ship_color keeps the int default of 0.
		m_ship_color = BaseDataManager.GetBaseData().shipList[ship.ship_id].color;
	}

	protected override int CompareFunc(Transform a, Transform b)
	{
		// For any ship color other than 4, a hero whose master color equals it scores 1 and sorts
		// ahead of a hero scoring 0; equal scores go on to the parent's comparison.
		if(m_ship_color != 4)
		{
			SvUserHeroData hero_a = GetUserHeroData(a);
			SvUserHeroData hero_b = GetUserHeroData(b);

			int score_a = BaseDataManager.GetBaseData().heroList[hero_a.hero_id].color == m_ship_color ? 1 : 0;
			int score_b = BaseDataManager.GetBaseData().heroList[hero_b.hero_id].color == m_ship_color ? 1 : 0;

			if (score_a != score_b)
				return score_b - score_a;
		}
		return base.CompareFunc(a, b);
	}
}
