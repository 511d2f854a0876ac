using UnityEngine;

/// <summary>
/// Sorts grid children that hold ShipIcon components by their ship data: level and HP descending,
/// acquisition key ascending, and any tie or the TYPE condition by color rank and then key.
/// </summary>
public class SortListShip : SortListBase
{
	public enum ShipSortCondition
	{
		SORT_CONDITION_SHIP_GOT = 0,
		SORT_CONDITION_SHIP_TYPE = 1,
		SORT_CONDITION_SHIP_LEVEL = 2,
		SORT_CONDITION_SHIP_HP = 3
	}

	public ShipSortCondition m_ship_sort_condition;

	public SortListShip(UIGrid grid)
		: base(grid)
	{
	}

	public override void Sort(int condition)
	{
		m_ship_sort_condition = (ShipSortCondition)condition;
		base.Sort(condition);
	}

	protected override int CompareFunc(Transform a, Transform b)
	{
		// Every grid child must carry a ShipIcon, since the returned data is read below without a
		// null check.
		SvShipAllData userShipData = GetUserShipData(a);
		SvShipAllData userShipData2 = GetUserShipData(b);
		switch (m_ship_sort_condition)
		{
		case ShipSortCondition.SORT_CONDITION_SHIP_LEVEL:
			if (userShipData2.level != userShipData.level)
			{
				return userShipData2.level - userShipData.level;
			}
			break;
		case ShipSortCondition.SORT_CONDITION_SHIP_HP:
		{
			// Passes no save record, so this is the full table HP at each ship's level and its
			// objects' levels.
			int shipHP = ShipUtil.CalcHP(userShipData);
			int shipHP2 = ShipUtil.CalcHP(userShipData2);
			if (shipHP != shipHP2)
			{
				return shipHP2 - shipHP;
			}
			break;
		}
		case ShipSortCondition.SORT_CONDITION_SHIP_GOT:
			if (userShipData.key > userShipData2.key)
			{
				return 1;
			}
			if (userShipData.key == userShipData2.key)
			{
				return 0;
			}
			return -1;
		}
		// Same six-entry color table as SortColor, held here as the instance copy on SortListBase.
		int num = COLOR_TYPE_ORDER[BaseDataManager.GetBaseData().shipList[userShipData.ship_id].color];
		int num2 = COLOR_TYPE_ORDER[BaseDataManager.GetBaseData().shipList[userShipData2.ship_id].color];
		if (num == num2)
		{
			if (userShipData.key > userShipData2.key)
			{
				return 1;
			}
			if (userShipData.key == userShipData2.key)
			{
				return 0;
			}
			return -1;
		}
		return num - num2;
	}

	private SvShipAllData GetUserShipData(Transform t)
	{
		ShipIcon component = t.GetComponent<ShipIcon>();
		if (component != null)
		{
			return component.m_sv_ship_all_data;
		}
		return null;
	}
}
