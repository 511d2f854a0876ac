/*
 * Reads the reply for an expedition's sortie window: base fields, then the helper and enemy arrays
 * through ServerResponseParseHelper, then save_data through this class's own parsers.
 * ParseSaveData walks the nested save_data dictionary; ParseShips and ParseHeroes turn each list
 * from Items into typed arrays. The whole pass runs on the first MoveNext. Any exception goes to
 * SetException, so fields past the failing step keep their constructor values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Response for an expedition's sortie window: the helpers, the enemy ships and the HP kept from the earlier battles.
/// </summary>
public class GameReadyExpeditionBattleResponse : ServerWebResponse
{
	public SvFriendProfileData[] helper_list;
	public SvShipAllData[] enemy_ships;
	public SvExpeditionSaveData save_data;

	public GameReadyExpeditionBattleResponse()
	{
		// These start as a null helper array, a null enemy array and an empty save_data, so a
		// parse that fails early still leaves save_data non-null.
		helper_list = null;
		enemy_ships = null;
		save_data = new SvExpeditionSaveData();
		this.__type = "GameReadyExpeditionBattle";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		try
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
			ServerResponseParseHelper.ParseStructArray_SvFriendProfileData(dictionary, "helper_list", ref helper_list, ref sb);
			ServerResponseParseHelper.ParseStructArray_SvShipAllData(dictionary, "enemy_ships", ref enemy_ships, ref sb);
			// ParseSaveData never returns null, so after this line save_data is always an object.
			save_data = ParseSaveData(dictionary, "save_data");
		}
		catch (System.Exception ex)
		{
			SetException(ex);
		}
		yield break;
	}

	/// <summary>
	/// A missing or non-dictionary entry yields a fresh SvExpeditionSaveData with none of its
	/// arrays set; otherwise all four arrays are filled, each possibly empty.
	/// </summary>
	static SvExpeditionSaveData ParseSaveData(Dictionary<string, object> dictionary, string name)
	{
		SvExpeditionSaveData data = new SvExpeditionSaveData();
		object value;
		Dictionary<string, object> dic = (dictionary.TryGetValue(name, out value)) ? value as Dictionary<string, object> : null;
		if (dic == null) return data;
		data.my_ships = ParseShips(dic, "my_ships");
		data.my_heroes = ParseHeroes(dic, "my_heroes");
		data.enemy_ships = ParseShips(dic, "enemy_ships");
		data.enemy_heroes = ParseHeroes(dic, "enemy_heroes");
		return data;
	}

	/// <summary>
	/// Keeps only the list entries that are dictionaries. A missing key or a non-list value gives
	/// an empty list. For example, [ {..}, 7, {..} ] yields two entries.
	/// </summary>
	static List<Dictionary<string, object>> Items(Dictionary<string, object> dic, string name)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		object value;
		IList items = (dic.TryGetValue(name, out value)) ? value as IList : null;
		if (items == null) return list;
		foreach (object item in items)
		{
			Dictionary<string, object> d = item as Dictionary<string, object>;
			if (d != null) list.Add(d);
		}
		return list;
	}

	/// <summary>
	/// One SvSaveShip per dictionary entry, in list order, with the id and both facility-HP arrays
	/// read by the helper. This returns an empty array, never null, when there are no entries.
	/// </summary>
	static SvSaveShip[] ParseShips(Dictionary<string, object> dic, string name)
	{
		List<SvSaveShip> ships = new List<SvSaveShip>();
		StringBuilder sb = new StringBuilder();
		foreach (Dictionary<string, object> d in Items(dic, name))
		{
			SvSaveShip ship = new SvSaveShip();
			ServerResponseParseHelper.ParseLong(d, "user_ship_id", ref ship.user_ship_id, ref sb);
			ServerResponseParseHelper.ParseIntArray(d, "basic_facility_hp", ref ship.basic_facility_hp, ref sb);
			ServerResponseParseHelper.ParseIntArray(d, "add_facility_hp", ref ship.add_facility_hp, ref sb);
			ships.Add(ship);
		}
		return ships.ToArray();
	}

	/// <summary>
	/// Same shape as ParseShips: one SvSaveHero per entry with id, hp, skill and skill_wait, and an
	/// empty array when the list is absent.
	/// </summary>
	static SvSaveHero[] ParseHeroes(Dictionary<string, object> dic, string name)
	{
		List<SvSaveHero> heroes = new List<SvSaveHero>();
		StringBuilder sb = new StringBuilder();
		foreach (Dictionary<string, object> d in Items(dic, name))
		{
			SvSaveHero hero = new SvSaveHero();
			ServerResponseParseHelper.ParseLong(d, "user_hero_id", ref hero.user_hero_id, ref sb);
			ServerResponseParseHelper.ParseInt(d, "hp", ref hero.hp, ref sb);
			ServerResponseParseHelper.ParseInt(d, "skill", ref hero.skill, ref sb);
			ServerResponseParseHelper.ParseInt(d, "skill_wait", ref hero.skill_wait, ref sb);
			heroes.Add(hero);
		}
		return heroes.ToArray();
	}
}
