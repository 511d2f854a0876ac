// Stand-in for the game server: the compose scene's training, evolution and job change of
// the player's heroes (our GameTrainingUserHero, GameEvolveUserHero and GameJobChangeUserHero
// requests), answered from the in-memory player state by the master data's rules: the rarity rows'
// level caps and crew slots, the growth types' experience, the material defines, the job change rows;
// and, at a won quest's end, what a job change needs: the hero an awakening quest awakens, the
// quest's fixed rewards (the job change items).
using System.Text.Json.Nodes;

namespace Servers;

public sealed partial class StandInServer
{
	// ResCode values of the job change: the hero's last job level reached, the hero not awoken.
	public const int JobChangeMax = 1609;
	public const int UnableJobChange = 1902;

	void AddComposeRoutes()
	{
		// The materials (other heroes) are gone; each gives the base MATERIAL_BASIC_EXP and its own
		// experience times MATERIAL_TOTALEXP_COEFFICIENT, which raise its level up to its rarity's cap.
		// A training at the cap opens one more crew slot, up to the most of the rarity the hero had
		// before evolving (as HeroIconExtend_UnableSelect counts them); a base with both at their
		// most is refused.
		Game("game/TrainingUserHero.do", true, (form, p) =>
		{
			var hero = OwnHero(p, Long(form, "user_hero_id"));
			var materials = MaterialHeroes(p, hero, Longs(form, "material_user_hero_ids"));
			if (hero == null || materials == null || materials.Count == 0) return Fail(DataNotExist, "no such hero");
			int heroId = RowInt(hero, "hero_id"), level = RowInt(hero, "level"), slots = RowInt(hero, "slot_num");
			int cap = (int)RarityRow(RowInt(hero, "rarity"))["levelcap"], maxSlots = (int)RarityRow(RowInt(hero, "rarity") - RowInt(hero, "evolve_count"))["max_slot_num"];
			if (level >= cap && slots >= maxSlots) return Fail(IllegalArgument, "level and crew slots at their most");
			double gained = materials.Sum(m => DefineValue("MATERIAL_BASIC_EXP") + RowInt(m, "exp") * DefineValue("MATERIAL_TOTALEXP_COEFFICIENT"));
			int exp = Math.Min(RowInt(hero, "exp") + (int)gained, LevelExp(heroId, cap));
			RemoveHeroes(p, materials);
			GrowHero(hero, ("exp", exp), ("level", Math.Min(cap, Math.Max(level, HeroLevel(heroId, exp)))), ("slot_num", level >= cap ? slots + 1 : slots));
			return Ok();
		});
		// The material (one other hero) is gone; a base at its rarity's level cap rises one rarity and
		// one evolution, up to HERO_MAX_RARITY.
		Game("game/EvolveUserHero.do", true, (form, p) =>
		{
			var hero = OwnHero(p, Long(form, "user_hero_id"));
			var materials = MaterialHeroes(p, hero, Longs(form, "material_user_hero_id"));
			if (hero == null || materials == null || materials.Count != 1) return Fail(DataNotExist, "no such hero");
			int rarity = RowInt(hero, "rarity");
			if (rarity >= DefineValue("HERO_MAX_RARITY") || RowInt(hero, "level") < (int)RarityRow(rarity)["levelcap"]) return Fail(IllegalArgument, "the hero cannot evolve");
			RemoveHeroes(p, materials);
			GrowHero(hero, ("rarity", rarity + 1), ("evolve_count", RowInt(hero, "evolve_count") + 1));
			return Ok();
		});
		// An awoken hero (awakening_type 2) gives up the items of its next job level's row in
		// heroJobChangeList and rises to that job level.
		Game("game/JobChangeUserHero.do", true, (form, p) =>
		{
			var hero = OwnHero(p, Long(form, "user_hero_id"));
			if (hero == null) return Fail(DataNotExist, "no such hero");
			if (RowInt(hero, "awakening_type") != 2) return Fail(UnableJobChange, "the hero is not awoken");
			int jobLevel = RowInt(hero, "job_level") + 1;
			var row = BaseList("heroJobChangeList").FirstOrDefault(r => (int)r["hero_id"] == RowInt(hero, "hero_id") && (int)r["job_level"] == jobLevel);
			if (row == null) return Fail(JobChangeMax, "the last job level is reached");
			var items = row["materials"].AsArray().Select(m => new GameItem { Category = (int)m["category"], Id = (int)m["id"], Num = (int)m["num"] }).ToList();
			if (items.Any(i => p.ItemNum(i.Category, i.Id) < i.Num)) return Fail(LessItem, "less item");
			foreach (var item in items) p.AddItem(item.Category, item.Id, -item.Num);
			GrowHero(hero, ("job_level", jobLevel));
			return Ok();
		});
	}

	public sealed partial class GamePlayer
	{
		/// <summary>The persons (personal ids) whose heroes a won awakening quest has awoken.</summary>
		public readonly HashSet<int> Awoken = new HashSet<int>();
	}

	/// <summary>A won awakening quest (type 4) awakens the person of its awaken_hero_personal_id: the player's heroes of
	/// that person take awakening_type 2, as the job change's choice reads it; gives the person (0: the quest awakens none).</summary>
	static int Awaken(GamePlayer p, int questId)
	{
		var quest = QuestRow(questId);
		int personal = (int?)quest?["awaken_hero_personal_id"] ?? 0;
		if ((int?)quest?["type"] != 4 || personal == 0) return 0;
		p.Awoken.Add(personal);
		foreach (var hero in p.Heroes.Where(h => RowInt(h, "personal_id") == personal)) hero["awakening_type"] = 2;
		return personal;
	}

	/// <summary>The player's unlock records: each hero (category HERO, 6) of an awoken person, its param_0 the awakening
	/// state STOP_AWAKENING_QUEST (2), from which HeroUtil.IsAwoken takes the hero for awoken.</summary>
	static List<object> Unlocks(GamePlayer p) => BaseList("heroList").Where(h => p.Awoken.Contains((int)h["personal_id"]))
		.Select(h => (object)new Dictionary<string, object> { ["item_category"] = 6, ["item_id"] = (int)h["id"], ["param_0"] = "2" }).ToList();

	/// <summary>A won quest's fixed rewards (the rows of questRewardFixedList that its reward_fixed_list names) go to the
	/// player; gives them as the result's rewards.</summary>
	static List<object> FixedRewards(GamePlayer p, int questId)
	{
		var packs = QuestRow(questId)?["reward_fixed_list"]?.AsArray().Select(id => (int)id).ToList() ?? new List<int>();
		var rewards = new List<object>();
		foreach (var slot in BaseList("questRewardFixedList").Where(r => packs.Contains((int)r["id"])).SelectMany(r => r["reward_fixed_list"].AsArray()))
		{
			var item = new GameItem { Category = (int)slot["reward"]["category"], Id = (int)slot["reward"]["id"], Num = (int)slot["reward"]["num"] };
			p.AddItem(item.Category, item.Id, item.Num);
			rewards.Add(new Dictionary<string, object> { ["reward_data"] = Item(item), ["is_fixed"] = (int)slot["is_fixed"] });
		}
		return rewards;
	}

	/// <summary>The one place where the compose routes and a won battle change the values of a hero row: its stats follow.</summary>
	static void GrowHero(Dictionary<string, object> hero, params (string field, int value)[] changes)
	{
		foreach (var (field, value) in changes) hero[field] = value;
		FillHeroStats(hero);
	}

	/// <summary>A number of a hero row (0 when the row has none).</summary>
	static int RowInt(Dictionary<string, object> row, string field) => Convert.ToInt32(row.GetValueOrDefault(field, 0));

	static Dictionary<string, object> OwnHero(GamePlayer p, long userHeroId) => p.Heroes.FirstOrDefault(h => Convert.ToInt64(h["user_hero_id"]) == userHeroId);

	/// <summary>The heroes given as materials: other heroes of the player, each once, neither the leader
	/// nor locked; null when one is not.</summary>
	static List<Dictionary<string, object>> MaterialHeroes(GamePlayer p, Dictionary<string, object> hero, List<long> ids)
	{
		var materials = ids.Distinct().Select(id => OwnHero(p, id)).ToList();
		return materials.Any(m => m == null || m == hero || RowInt(m, "is_leader") == 1 || RowInt(m, "is_locked") == 1) ? null : materials;
	}

	/// <summary>The materials are gone, and the crew on board them come off.</summary>
	static void RemoveHeroes(GamePlayer p, List<Dictionary<string, object>> heroes)
	{
		foreach (var crew in p.Crews.Where(c => heroes.Any(h => Convert.ToInt64(h["user_hero_id"]) == Convert.ToInt64(c["user_hero_id"])))) crew["user_hero_id"] = 0L;
		p.Heroes.RemoveAll(heroes.Contains);
	}

	static JsonNode RarityRow(int rarity) => BaseList("heroRarityList").First(r => (int)r["id"] == rarity);

	static double DefineValue(string key) => (double)BaseList("defineList").First(d => (string)d["key"] == key)["value"];

	/// <summary>The experience a hero's level asks (its growth type's req_exp; past the type's last level, the last's).</summary>
	static int LevelExp(int heroId, int level)
	{
		int growth = (int?)BaseList("heroList").FirstOrDefault(h => (int)h["id"] == heroId)?["growth_type"] ?? 1;
		return BaseList("heroGrowthTypeList").First(g => (int)g["growth_type"] == growth)["level"].AsArray().Where(l => (int)l["level_id"] <= level).Max(l => (int)l["req_exp"]);
	}
}
