using System.Collections.Generic;

/// <summary>
/// The battle's side of the player's data: which hero sits on which ship (the sortie window moves
/// them), the ships and heroes that the defence setting reloads, and the GvG deck a location got.
/// </summary>
public partial class UserDataManager
{
	/// <summary>Takes a hero off a ship: it leaves the ship's soldiers and belongs to no ship.</summary>
	public static void RemoveHeroFromShip(long ship_key, SvUserHeroData hero)
	{
		if (hero == null) return;
		SvShipAllData ship;
		if (s_ships.TryGetValue(ship_key, out ship) && ship.soldiers != null)
		{
			List<SvSoldierTeamObj> soldiers = new List<SvSoldierTeamObj>(ship.soldiers);
			soldiers.RemoveAll(s => s != null && s.hero != null && s.hero.user_hero_id == hero.user_hero_id);
			ship.soldiers = soldiers.ToArray();
		}
		if (hero.user_ship_id == ship_key) hero.user_ship_id = 0;
	}

	/// <summary>Puts a hero (with its crew, or the crew it has) on a ship.</summary>
	public static void InsertHeroToShip(long ship_key, SvUserHeroData hero, SvUserCrewData[] crew_list)
	{
		SvShipAllData ship;
		if (hero == null || !s_ships.TryGetValue(ship_key, out ship)) return;
		SvSoldierTeamObj soldier;
		if (!s_soldiers.TryGetValue(hero.user_hero_id, out soldier))
		{
			soldier = new SvSoldierTeamObj();
			soldier.hero = hero;
			s_soldiers[hero.user_hero_id] = soldier;
		}
		if (crew_list != null) soldier.crew_list = crew_list;
		List<SvSoldierTeamObj> soldiers = new List<SvSoldierTeamObj>(ship.soldiers ?? new SvSoldierTeamObj[0]);
		soldiers.RemoveAll(s => s != null && s.hero != null && s.hero.user_hero_id == hero.user_hero_id);
		soldiers.Add(soldier);
		ship.soldiers = soldiers.ToArray();
		hero.user_ship_id = ship_key;
	}

	/// <summary>Takes in ships; with all true they replace the ships held.</summary>
	public static void SetUserShips(SvShipAllData[] ships, bool all)
	{
		if (all) s_ships.Clear();
		if (ships == null) return;
		foreach (SvShipAllData ship in ships) s_ships[ship.key] = ship;
	}

	/// <summary>Takes in heroes with their crews; with all true they replace the ones held.</summary>
	public static void SetUserSoldiers(SvSoldierTeamObj[] soldiers, bool all)
	{
		if (all)
		{
			s_soldiers.Clear();
			s_heroes.Clear();
			s_crews.Clear();
		}
		if (soldiers == null) return;
		foreach (SvSoldierTeamObj soldier in soldiers)
		{
			if (soldier == null || soldier.hero == null) continue;
			s_soldiers[soldier.hero.user_hero_id] = soldier;
			s_heroes[soldier.hero.user_hero_id] = soldier.hero;
			if (soldier.crew_list == null) continue;
			foreach (SvUserCrewData crew in soldier.crew_list) s_crews[crew.user_crew_id] = crew;
		}
	}

	/// <summary>The defence deck set for a GvG location replaces the one of its index.</summary>
	public static void UpdateUserGvgDeck(int location_id, SvGvGDefenseDeckData update_deck)
	{
		if (update_deck == null) return;
		SvGvGDefenseDeckListData deck = new SvGvGDefenseDeckListData();
		deck.location_id = location_id;
		deck.index = update_deck.index;
		deck.deck = update_deck.deck;
		SetGvGDecks(new SvGvGDefenseDeckListData[] { deck }, false);
	}
}
