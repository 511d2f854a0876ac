using UnityEngine;

/// <summary>
/// Static helpers that classify ship ids through the ClShipData type, total ship HP from table
/// values or saved per-facility HP, and test deck membership. CalcHP and CalcMaxHP share
/// CalcHP_core, and only CalcHP passes an optional save record. The deck checks read
/// UserDataManager.DeckList and Ships, and never count a mother ship as placed.
/// </summary>
public class ShipUtil
{
	/// <summary>
	/// Copy of the save record's id and its two facility HP arrays, indexed in parallel with the
	/// level's base_obj and the ship's objdata.
	/// </summary>
	private class ShipSaveData
	{
		public long user_ship_id;

		public int[] basic_facility_hp;

		public int[] add_facility_hp;
	}

	public static bool IsShip(int ship_id)
	{
		// True for every type other than MONSTER, FORT and FORT_SUB.
		BTL_SHIP_TYPE ship_type = GetShipType(ship_id);
		if (ship_type != BTL_SHIP_TYPE.MONSTER && ship_type != BTL_SHIP_TYPE.FORT)
		{
			return ship_type != BTL_SHIP_TYPE.FORT_SUB;
		}
		return false;
	}

	public static bool IsMotherShip(int ship_id)
	{
		BTL_SHIP_TYPE ship_type = GetShipType(ship_id);
		return ship_type == BTL_SHIP_TYPE.MOTHER;
	}

	public static bool IsMonster(int ship_id)
	{
		return GetShipType(ship_id) == BTL_SHIP_TYPE.MONSTER;
	}

	public static bool IsResouce(int ship_id)
	{
		BTL_SHIP_TYPE ship_type = GetShipType(ship_id);
		if (ship_type != BTL_SHIP_TYPE.RESOURCE_FOOD)
		{
			return ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD;
		}
		return true;
	}

	public static bool IsFort(int ship_id)
	{
		BTL_SHIP_TYPE ship_type = GetShipType(ship_id);
		if (ship_type != BTL_SHIP_TYPE.FORT)
		{
			return ship_type == BTL_SHIP_TYPE.FORT_SUB;
		}
		return true;
	}

	public static bool IsEnemyPrivateShip(int ship_id)
	{
		// Range test on the id alone, with no table lookup: 70000000 up to but not including
		// 80000000.
		if (70000000 <= ship_id)
		{
			return ship_id < 80000000;
		}
		return false;
	}

	public static BTL_SHIP_TYPE GetShipType(int ship_id)
	{
		ClShipData data = DataTableManager.GetData<ClShipData>(ship_id);
		return data.ship_type;
	}

	public static int GetFortHeightLv(int ship_id)
	{
		// Only FORT ids have a height; known ids map to 1 to 3, and an unknown fort id logs a
		// warning and pauses the editor, then returns -1 like every non-fort.
		if (GetShipType(ship_id) == BTL_SHIP_TYPE.FORT)
		{
			switch (ship_id)
			{
			case 60010000:
				return 1;
			case 60010001:
			case 60010003:
				return 2;
			case 60010002:
			case 60010004:
				return 3;
			}
			Debug.LogWarning(string.Format("SHIP_IDが未定義の砦モデルです. SHIP_ID:{0}", ship_id));
			Debug.Break();
		}
		return -1;
	}

	public static int CalcHP(SvShipAllData ship_data, SvSaveShip save_data = null)
	{
		return CalcHP_core(ship_data, save_data);
	}

	public static int CalcMaxHP(SvShipAllData ship_data)
	{
		return CalcHP_core(ship_data);
	}

	private static int CalcHP_core(SvShipAllData ship_data, SvSaveShip expedition_ship = null)
	{
		// A save record with no facility HP above zero, including one whose arrays are both null
		// or empty, counts as destroyed and yields 0 before any table lookup.
		if (IsDeadInExpedition(expedition_ship))
		{
			return 0;
		}
		if (IsDeadInGuildChain(expedition_ship))
		{
			return 0;
		}
		ShipSaveData shipSaveData = null;
		if (expedition_ship != null)
		{
			shipSaveData = new ShipSaveData();
			shipSaveData.user_ship_id = expedition_ship.user_ship_id;
			shipSaveData.basic_facility_hp = expedition_ship.basic_facility_hp;
			shipSaveData.add_facility_hp = expedition_ship.add_facility_hp;
		}
		int num = 0;
		int shipID = ship_data.ship_id;
		int level = ship_data.level;
		ClShipLevelData levelData = DataTableManager.GetLevelData<ClShipLevelData>(shipID, level);
		int[] base_obj = levelData.base_obj;
		// Saved values replace table HP index by index, and when the saved array is shorter the
		// remaining slots use table HP at the ship level. For example, three HP objects with saved
		// {50, 0} sum 50 + 0 + the third object's table HP.
		bool flag = shipSaveData != null && shipSaveData.basic_facility_hp != null;
		int[] array = null;
		if (flag)
		{
			array = shipSaveData.basic_facility_hp;
		}
		for (int i = 0; i < base_obj.Length; i++)
		{
			int num2 = base_obj[i];
			// Ids of zero or below and objects ShipObjectUtil reports as having no HP are skipped,
			// but they still use up their index in the saved array.
			if (num2 <= 0 || !ShipObjectUtil.HasHp(num2))
			{
				continue;
			}
			if (flag && i < array.Length)
			{
				num += array[i];
				continue;
			}
			SvShipObjectLevelData svShipObjectLevelData = BaseDataManager.GetSvShipObjectLevelData(num2, level);
			num += svShipObjectLevelData.hp;
		}
		SvShipObjectOne[] objdata = ship_data.objdata;
		flag = shipSaveData != null && shipSaveData.add_facility_hp != null;
		int[] array2 = null;
		if (flag)
		{
			array2 = shipSaveData.add_facility_hp;
		}
		for (int j = 0; j < objdata.Length; j++)
		{
			int obj_id = objdata[j].obj_id;
			if (obj_id <= 0 || !ShipObjectUtil.HasHp(obj_id))
			{
				continue;
			}
			if (flag && j < array2.Length)
			{
				num += array2[j];
				continue;
			}
			// Added objects use their own level, unlike base objects, which use the ship level.
			int level2 = objdata[j].level;
			SvShipObjectLevelData svShipObjectLevelData2 = BaseDataManager.GetSvShipObjectLevelData(obj_id, level2);
			num += svShipObjectLevelData2.hp;
		}
		return num;
	}

	/// <summary>
	/// True only when the record exists and neither array holds a positive value; a null array
	/// counts as holding none.
	/// </summary>
	public static bool IsDeadInExpedition(SvSaveShip save_data)
	{
		if (save_data == null)
		{
			return false;
		}
		if (save_data.basic_facility_hp != null)
		{
			int[] basic_facility_hp = save_data.basic_facility_hp;
			foreach (int num in basic_facility_hp)
			{
				if (num > 0)
				{
					return false;
				}
			}
		}
		if (save_data.add_facility_hp != null)
		{
			int[] add_facility_hp = save_data.add_facility_hp;
			foreach (int num2 in add_facility_hp)
			{
				if (num2 > 0)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Same test as IsDeadInExpedition, applied as the second check in CalcHP_core.
	/// </summary>
	public static bool IsDeadInGuildChain(SvSaveShip save_data)
	{
		if (save_data == null)
		{
			return false;
		}
		if (save_data.basic_facility_hp != null)
		{
			int[] basic_facility_hp = save_data.basic_facility_hp;
			foreach (int num in basic_facility_hp)
			{
				if (num > 0)
				{
					return false;
				}
			}
		}
		if (save_data.add_facility_hp != null)
		{
			int[] add_facility_hp = save_data.add_facility_hp;
			foreach (int num2 in add_facility_hp)
			{
				if (num2 > 0)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Scans every deck in the group except current_index for a slot whose ship_id equals
	/// user_ship_id. Once a slot matches, the ship must exist in UserDataManager.Ships, and a
	/// mother ship does not count as a match.
	/// </summary>
	public static bool IsSetAnotherDeck(int g_type, int current_index, long user_ship_id)
	{
		if (!UserDataManager.DeckList.ContainsKey(g_type))
		{
			return false;
		}
		int i = 0;
		for (int count = UserDataManager.DeckList[g_type].Count; i < count; i++)
		{
			if (i != current_index && UserDataManager.DeckList[g_type][i].deck != null)
			{
				SvSortieShipData[] deck = UserDataManager.DeckList[g_type][i].deck;
				foreach (SvSortieShipData svSortieShipData in deck)
				{
					if (svSortieShipData.ship_id == user_ship_id && !IsMotherShip(UserDataManager.Ships[user_ship_id].ship_id))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	public static bool IsSetDeck(long user_ship_id, SvDeckData deck_data)
	{
		SvSortieShipData[] deck = deck_data.deck;
		foreach (SvSortieShipData svSortieShipData in deck)
		{
			if (svSortieShipData.ship_id == user_ship_id && !IsMotherShip(UserDataManager.Ships[user_ship_id].ship_id))
			{
				return true;
			}
		}
		return false;
	}
}
