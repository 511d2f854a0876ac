// Stand-in for the game server: the item use, the player's name input and the crew routes
// (crew on board a hero, level up, release), answered from the in-memory player state.
namespace Servers;

public sealed partial class StandInServer
{
	// The item categories whose id is the amount of the resource that one gives (ItemDef ids).
	const int GoldResourceTicket = 1000;
	const int FoodResourceTicket = 2000;
	// The potions that refill the PvP cost and the grand arena cost (GameDef.PRIZE_TYPE_*_RECOVERY_POTION).
	const int ItemPvPCostPotion = 9, ItemGACostPotion = 30;

	/// <summary>The most gold, and the most food, a player holds (gold_max, food_max).</summary>
	public const long ResourceMax = 100000;

	/// <summary>The most bytes (UTF-8) a player's name takes, as the name input window trims it.</summary>
	public const int UserNameMaxBytes = 10;

	void AddUnitRoutes()
	{
		AddCrewRoutes();
		AddComposeRoutes();
		// Uses num of the player's items of that kind and id; a resource ticket adds its id's worth
		// of gold or food a ticket, what passes the most held rounded off; a potion refills stamina,
		// the PvP cost or the grand arena cost.
		Game("game/UseItem.do", true, (form, p) =>
		{
			int kind = Int(form, "item_kind"), id = Int(form, "item_id"), num = Int(form, "num");
			if (num <= 0) return Fail(IllegalArgument, "num");
			if (p.ItemNum(kind, id) < num) return Fail(LessItem, "less item");
			p.AddItem(kind, id, -num);
			if (kind == GoldResourceTicket) p.Gold = Math.Min(p.Gold + (long)id * num, ResourceMax);
			if (kind == FoodResourceTicket) p.Food = Math.Min(p.Food + (long)id * num, ResourceMax);
			if (kind == ItemStaminaPotion) p.Home.Stamina = p.Home.StaminaMax;
			if (kind == ItemPvPCostPotion) ArenaOf(p).PvPCost = PvPCostMax;
			if (kind == ItemGACostPotion) ArenaOf(p).GACost = GACostMax;
			// The reply's player data holds no items: the client lowers the count it used itself.
			var userData = UserData(p);
			AddArenaUserData(p, userData);
			userData.Remove("items");
			return Ok(new() { ["user_data"] = userData });
		});
		// Registers the player's name as sent (the client keeps what it sent); a blank or over-long name is refused.
		Game("game/InputUserName.do", true, (form, p) =>
		{
			string name = form.GetValueOrDefault("user_name", "");
			if (name.Trim().Length == 0 || System.Text.Encoding.UTF8.GetByteCount(name) > UserNameMaxBytes) return Fail(IllegalArgument, "user_name");
			p.Name = name;
			return Ok();
		});
	}
}

public sealed partial class StandInServer
{
	/// <summary>The highest level a crew is raised to.</summary>
	public const int CrewMaxLevel = 50;

	public sealed partial class GamePlayer
	{
		/// <summary>The player's crew (user_crew_id, user_hero_id: 0 while on no hero, crew_id, level ...).</summary>
		public readonly List<Dictionary<string, object>> Crews = new List<Dictionary<string, object>>();

		/// <summary>How many times other players borrowed this player's hero since its last login.</summary>
		public int BorrowedNum;

		/// <summary>The borrowings a login reports, once.</summary>
		public int TakeBorrowedNum()
		{
			int num = BorrowedNum;
			BorrowedNum = 0;
			return num;
		}
	}

	/// <summary>Each hero with the crew on board, then the crew on no hero (an entry without a hero).</summary>
	static List<object> Soldiers(GamePlayer p)
	{
		var soldiers = p.Heroes.Select(h => (object)new Dictionary<string, object> { ["hero"] = h, ["crew_list"] = CrewsOn(p, (long)h["user_hero_id"]) }).ToList();
		soldiers.Add(new Dictionary<string, object> { ["crew_list"] = CrewsOn(p, 0) });
		return soldiers;
	}

	/// <summary>The food a crew's level-up to the level costs (crewGrowthTypeList's req_food_lv; every rarity's coefficient is 1).</summary>
	static long CrewLevelUpFood(int level)
	{
		return (long?)BaseList("crewGrowthTypeList")[0]["level"].AsArray().FirstOrDefault(l => (int)l["level_id"] == level)?["req_food_lv"] ?? 0;
	}

	static List<object> CrewsOn(GamePlayer p, long userHeroId) => p.Crews.Where(c => (long)c["user_hero_id"] == userHeroId).Select(c => (object)c).ToList();

	void AddCrewRoutes()
	{
		// The crew given (in slot order) go on board the hero, up to its slot count; those on board
		// before and not given come off.
		Game("game/SetUserCrew.do", true, (form, p) =>
		{
			var hero = p.Heroes.FirstOrDefault(h => (long)h["user_hero_id"] == Long(form, "user_hero_id"));
			if (hero == null) return Fail(DataNotExist, "no such hero");
			var crews = Longs(form, "user_crew_ids").Select(id => p.Crews.FirstOrDefault(c => (long)c["user_crew_id"] == id)).ToList();
			if (crews.Contains(null)) return Fail(DataNotExist, "no such crew");
			if (crews.Count > Convert.ToInt32(hero["slot_num"])) return Fail(IllegalArgument, "over slot_num");
			foreach (var crew in CrewsOn(p, (long)hero["user_hero_id"]).Cast<Dictionary<string, object>>()) crew["user_hero_id"] = 0L;
			foreach (var crew in crews) crew["user_hero_id"] = hero["user_hero_id"];
			return Ok();
		});
		Game("game/LevelUpUserCrew.do", true, (form, p) =>
		{
			var crew = p.Crews.FirstOrDefault(c => (long)c["user_crew_id"] == Long(form, "user_crew_id"));
			if (crew == null) return Fail(DataNotExist, "no such crew");
			if (Convert.ToInt32(crew["level"]) >= CrewMaxLevel) return Fail(IllegalArgument, "level max");
			long cost = CrewLevelUpFood(Convert.ToInt32(crew["level"]) + 1);
			if (p.Food < cost) return Fail(LessItem, "not enough food");
			p.Food -= cost;
			crew["level"] = Convert.ToInt32(crew["level"]) + 1;
			return Ok();
		});
		Game("game/ReleaseUserCrew.do", true, (form, p) =>
		{
			var ids = Longs(form, "user_crew_ids");
			if (ids.Count == 0 || ids.Any(id => !p.Crews.Any(c => (long)c["user_crew_id"] == id))) return Fail(DataNotExist, "no such crew");
			p.Crews.RemoveAll(c => ids.Contains((long)c["user_crew_id"]));
			return Ok();
		});
	}
}
