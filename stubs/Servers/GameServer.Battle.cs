// Stand-in for the game server's battle routes (game/Ready*Battle.do, game/Start*Battle.do,
// game/NextQuestBattle.do, game/EndPvPBattle.do, game/GetDefenseUserShip.do,
// game/NotifyBattleRecovery.do, game/ConsumePvPCost.do): a started battle is kept per player
// (its id, its quest, its round), the enemy fleet of a quest is made from the quest id, and a PvP
// opponent is another player of this server (a revenge's is the raider of its defence log). PvP
// points are the league's (ArenaState.LeaguePoint): a win gives PvPWinPoint, a loss takes
// PvPLosePoint, and its end logs an attack for the player, a defence for the opponent and the
// battle in the league's replay log; a continue costs ContinueCp, a PvP battle one of the player's
// PvP cost, and a PvP search PvPCostGold for each search before it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers;

public sealed partial class StandInServer
{
	public const int ContinueCp = 50;
	/// <summary>The experience a won quest gives each hero sortied (a guess).</summary>
	public const int HeroWinExp = 100;
	public const int PvPCostGold = 100;
	public const int PvPWinPoint = 20;
	public const int PvPLosePoint = 10;
	/// <summary>The points of the point shops that a won PvP battle (decoration points) or grand arena match (peridot points) gives.</summary>
	public const int PvPWinDecoPoint = 50, GAWinPeridotPoint = 50;
	public const int NoBattle = 3001;
	/// <summary>The rounds of a grand arena match: one for each of the player's three attack decks.</summary>
	public const int GARounds = 3;

	sealed class GameBattle
	{
		public long Id;
		public int QuestId;
		public int Round;
		public int Continues;
		public bool PvP;
	}

	readonly Dictionary<GamePlayer, GameBattle> battles = new Dictionary<GamePlayer, GameBattle>();
	/// <summary>Each player's opponent of its last ReadyPvPBattle.do or ReadyGABattle.do, whose end logs the battle on both sides.</summary>
	readonly Dictionary<GamePlayer, GamePlayer> pvpOpponents = new Dictionary<GamePlayer, GamePlayer>();
	/// <summary>The defence log a player's PvP or grand arena battle avenges (null: no revenge), which its end marks so that it is not avenged again.</summary>
	readonly Dictionary<GamePlayer, Dictionary<string, object>> revengeLogs = new Dictionary<GamePlayer, Dictionary<string, object>>();
	/// <summary>The cheat log of each player's last quest end: its object parameters and damage strings.</summary>
	public readonly Dictionary<GamePlayer, (string ObjectParam, string Damage)> CheatLogs = new Dictionary<GamePlayer, (string, string)>();

	void AddBattleRoutes()
	{
		Game("game/ReadyQuestBattle.do", true, (form, p) =>
		{
			int quest = Int(form, "quest_id");
			if (QuestRow(quest) == null) return Fail(DataNotExist, "no such quest");
			// No player data: the open sortie window fills and sends the ships it already holds.
			replyPlayer = null;
			return Ok(new() { ["helper_list"] = Helpers(p), ["enemy_ships"] = EnemyFleet(quest, 0) });
		});
		Game("game/ReadyExpeditionBattle.do", true, (form, p) =>
		{
			int quest = Int(form, "quest_id");
			if (QuestRow(quest) == null) return Fail(DataNotExist, "no such quest");
			replyPlayer = null;
			return Ok(new() { ["helper_list"] = Helpers(p), ["enemy_ships"] = EnemyFleet(quest, 0), ["save_data"] = new Dictionary<string, object> { ["my_ships"] = new List<object>(), ["my_heroes"] = new List<object>(), ["enemy_ships"] = new List<object>(), ["enemy_heroes"] = new List<object>() } });
		});
		Game("game/StartQuestBattle.do", true, (form, p) => StartQuestBattle(form, p, false));
		Game("game/StartExpeditionBattle.do", true, (form, p) => StartQuestBattle(form, p, true));
		Game("game/NextQuestBattle.do", true, (form, p) =>
		{
			if (!battles.TryGetValue(p, out GameBattle battle) || battle.Id != Long(form, "quest_battle_id")) return Fail(NoBattle, "no such battle");
			if (Int(form, "is_alive") != 1) return Fail(IllegalArgument, "the round was lost");
			battle.Round = Int(form, "enemy_round", battle.Round + 1);
			battle.Id = nextUniqueId++;
			return Ok(QuestBattleReply(battle));
		});
		Game("game/NotifyBattleRecovery.do", true, (form, p) =>
		{
			if (!battles.TryGetValue(p, out GameBattle battle) || battle.Id != Long(form, "quest_battle_id")) return Fail(NoBattle, "no such battle");
			if (!PayCp(p, ContinueCp)) return Fail(LessCp, "not enough cp");
			battle.Continues++;
			return Ok(new() { ["continue_num"] = battle.Continues });
		});
		Game("game/ReadyPvPBattle.do", true, (form, p) =>
		{
			GamePlayer opponent = RevengeOpponent(p, ArenaOf(p).PvPDefenceLogs, Long(form, "revenge_log_id")) ?? Opponent(p, Int(form, "ready_count"));
			if (opponent == null) return Fail(DataNotExist, "no opponent");
			// A search after the first (the battle's next enemy) costs the gold the one before it answered.
			if (!PayResource(p, ref p.Gold, PvPCostGold * Int(form, "ready_count"))) return Fail(LessItem, "not enough gold");
			pvpOpponents[p] = opponent;
			var reply = ReadyReply(p, opponent);
			((Dictionary<string, object>)reply["opponent_data"])["ships"] = DefenceFleet(opponent);
			reply["next_ready_req_gold"] = PvPCostGold * (Int(form, "ready_count") + 1);
			return Ok(reply);
		});
		// A grand arena opponent (a revenge's is the raider of its defence log) fights each round with its defence deck of that round.
		Game("game/ReadyGABattle.do", true, (form, p) =>
		{
			GamePlayer opponent = RevengeOpponent(p, ArenaOf(p).GADefenceLogs, Long(form, "revenge_log_id")) ?? Opponent(p, Int(form, "ready_count"));
			if (opponent == null) return Fail(DataNotExist, "no opponent");
			pvpOpponents[p] = opponent;
			var reply = ReadyReply(p, opponent);
			((Dictionary<string, object>)reply["opponent_data"])["round_data"] = Enumerable.Range(0, GARounds)
				.Select(round => (object)new Dictionary<string, object> { ["round"] = round, ["party"] = GADefenceParty(opponent, round), ["rand_seed"] = round + 1 }).ToList();
			reply["next_ready_req_cost"] = 0;
			return Ok(reply);
		});
		Game("game/ConsumePvPCost.do", true, (form, p) =>
		{
			if (ArenaOf(p).PvPCost < 1) return Fail(IllegalArgument, "not enough pvp cost");
			// The point under way keeps its time: full an interval later (from now when full).
			ArenaOf(p).PvPCostMaxTime = Math.Max(ArenaOf(p).PvPCostMaxTime, NowMsec()) + PvPCostRecoverySec * 1000L;
			battles[p] = new GameBattle { Id = nextUniqueId++, PvP = true };
			return Ok();
		});
		Game("game/EndPvPBattle.do", true, (form, p) =>
		{
			bool win = Int(form, "is_success") == 1;
			battles.Remove(p);
			var (before, after) = EndMatch(p, form, win, (opponent, from, to) =>
			{
				ArenaOf(p).PvPAttackLogs.Add(PvPLog("attack_log_id", opponent, to, win, form, to - from));
				ArenaOf(opponent).PvPDefenceLogs.Add(PvPLog("defence_log_id", p, PvPPoint(opponent), !win, form, 0));
				string replay = form.GetValueOrDefault("replay_cmd", "");
				LeagueReplayLogs.Add(LeagueReplayLog(p, opponent, win, replay != "", "pvp_log",
					new Dictionary<string, object> { ["replay_cmd"] = replay, ["atk_party"] = p.Ships, ["def_party"] = DefenceFleet(opponent) }));
			});
			int deco = p.DecoPoint;
			if (win) p.DecoPoint += PvPWinDecoPoint;
			return Ok(new()
			{
				["result"] = new Dictionary<string, object>
				{
					["my_rank_before"] = PvPRank(before, p), ["my_rank"] = PvPRank(after, p),
					["my_rank_point_before"] = before, ["my_rank_point"] = after,
					["my_deco_point_before"] = deco, ["my_deco_point"] = p.DecoPoint,
					["opponent_rank_point_before"] = 0, ["opponent_rank_point"] = 0, ["opponent_rank"] = 0,
				},
				["levelup"] = new Dictionary<string, object> { ["level"] = PlayerLevel(p) },
			});
		});
		Game("game/GetDefenseUserShip.do", true, (form, p) => Ok(new()
		{
			["ships"] = p.Defence.Count == 0 ? p.Ships : p.Ships.Select(s => (object)DefenceShip(p, s)).ToList(),
			["soldiers"] = p.Heroes.Select(h => (object)new Dictionary<string, object> { ["hero"] = h, ["crew_list"] = new List<object>() }).ToList(),
		}));
	}

	/// <summary>The end of a PvP or grand arena match: the league point moves, a win brings the gold and food the request
	/// sends, the defence log avenged is marked, and the match is logged against the opponent of its ready; gives the
	/// points before and after.</summary>
	(int before, int after) EndMatch(GamePlayer p, Dictionary<string, string> form, bool win, Action<GamePlayer, int, int> log)
	{
		int before = PvPPoint(p);
		int after = win ? before + PvPWinPoint : Math.Max(0, before - PvPLosePoint);
		ArenaOf(p).LeaguePoint = after;
		if (win)
		{
			p.Gold += Int(form, "gold");
			p.Food += Int(form, "food");
		}
		if (revengeLogs.Remove(p, out var avenged) && avenged != null) avenged["revenge_type"] = 1;
		if (pvpOpponents.Remove(p, out GamePlayer opponent)) log(opponent, before, after);
		return (before, after);
	}

	/// <summary>A PvP log of a battle against the other side: its result and points from the logging player's side.</summary>
	Dictionary<string, object> PvPLog(string idKey, GamePlayer other, int point, bool succeed, Dictionary<string, string> form, int changed) => new Dictionary<string, object>
	{
		[idKey] = nextUniqueId++, ["name"] = PlayerName(other), ["user_id"] = other.UserId, ["level"] = PlayerLevel(other), ["rank_point"] = point, ["is_succeed"] = succeed ? 1 : 0,
		["gold"] = Int(form, "gold"), ["food"] = Int(form, "food"), ["star"] = Int(form, "point"), ["rank_point_changed"] = changed, ["is_new"] = 1, ["battle_date"] = NowMsec(),
		["can_replay"] = 0, ["replay_cmd"] = form.GetValueOrDefault("replay_cmd", ""), ["revenge_type"] = 0,
	};

	/// <summary>A league replay log of a match (its log under key: pvp_log or the grand arena's rounds, ga_log).</summary>
	Dictionary<string, object> LeagueReplayLog(GamePlayer attacker, GamePlayer defender, bool win, bool canReplay, string key, object log) => new Dictionary<string, object>
	{
		["log_id"] = nextUniqueId++, ["can_replay"] = canReplay ? 1 : 0, ["battle_date"] = NowMsec(), [key] = log,
		["atk_player"] = new Dictionary<string, object> { ["user_id"] = attacker.UserId, ["name"] = PlayerName(attacker), ["level"] = PlayerLevel(attacker), ["is_win"] = win ? 1 : 0, ["rank"] = LeagueRank(attacker) },
		["def_player"] = new Dictionary<string, object> { ["user_id"] = defender.UserId, ["name"] = PlayerName(defender), ["level"] = PlayerLevel(defender), ["is_win"] = win ? 0 : 1, ["rank"] = LeagueRank(defender) },
	};

	/// <summary>A grand arena log: a PvP log with each round as the end request sent it (the attacker's side) and the two decks of that round, which its replay plays.</summary>
	Dictionary<string, object> GALog(string idKey, GamePlayer other, int point, bool succeed, Dictionary<string, string> form, int changed, GamePlayer attacker, GamePlayer defender)
	{
		var log = PvPLog(idKey, other, point, succeed, form, changed);
		log["can_replay"] = 1;
		log["round_log_data"] = Enumerable.Range(1, GARounds).Select(round => (object)new Dictionary<string, object>
		{
			["rand_seed"] = round, ["start_frame"] = Longs(form, "replay_start_frame").ElementAtOrDefault(round - 1), ["end_frame"] = Longs(form, "replay_end_frame").ElementAtOrDefault(round - 1),
			["result"] = Int(form, "is_success" + round, -1), ["attack_party"] = GADefenceParty(attacker, round - 1, 3), ["defence_party"] = GADefenceParty(defender, round - 1),
		}).ToList();
		return log;
	}

	/// <summary>A ready reply's opponent, the points a win or a loss brings and the leader.</summary>
	/// <summary>The opponent of a PvP or grand arena search: the other players by user id in turn, the next one for each
	/// search after the first (the battle's next enemy; that it takes the next one is a guess), or null (no other player).</summary>
	GamePlayer Opponent(GamePlayer p, int searched)
	{
		var others = PlayersByAccount.Values.Where(o => o != p).OrderBy(o => o.UserId).ToList();
		return others.Count == 0 ? null : others[searched % others.Count];
	}

	Dictionary<string, object> ReadyReply(GamePlayer p, GamePlayer opponent)
	{
		int point = PvPPoint(p);
		return new Dictionary<string, object>
		{
			["opponent_data"] = new Dictionary<string, object>
			{
				["param"] = new Dictionary<string, object> { ["user_id"] = opponent.UserId, ["user_name"] = PlayerName(opponent), ["level"] = PlayerLevel(opponent), ["gold"] = opponent.Gold, ["food"] = opponent.Food },
			},
			["points"] = new Dictionary<string, object> { ["win_my_rank_point"] = point + PvPWinPoint, ["lose_my_rank_point"] = Math.Max(0, point - PvPLosePoint), ["win_my_deco_point"] = 0, ["lose_my_deco_point"] = 0 },
			["leader"] = LeaderHero(opponent),
		};
	}

	/// <summary>Starts a quest (or expedition) battle with ships of the player for the quest's stamina; a raid needs its keys.</summary>
	string StartQuestBattle(Dictionary<string, string> form, GamePlayer p, bool expedition)
	{
		int quest = Int(form, "quest_id");
		if (QuestRow(quest) == null) return Fail(DataNotExist, "no such quest");
		List<long> ships = Longs(form, "user_ship_id");
		if (ships.Count == 0) return Fail(IllegalArgument, "no ship sortied");
		foreach (long key in ships)
			if (!p.Ships.Any(s => Convert.ToInt64(s["key"]) == key)) return Fail(DataNotExist, "not the player's ship");
		// The quest's stamina, lowered by the stamina campaign (CampaignTypeDef 12) that the client sends as running for its area.
		int stamina = (int)QuestRow(quest)["stamina_cost"];
		if (Longs(form, "campaign_id").Any(id => p.Campaigns.Any(c => Convert.ToInt64(c["campaign_id"]) == id && Convert.ToInt32(c["type"]) == CampaignQuestStamina)))
			stamina = CampaignCost(p, stamina, CampaignQuestStamina);
		if (p.Home.Stamina < stamina) return Fail(IllegalArgument, "not enough stamina");
		if (Int(form, "is_raid") == 1)
		{
			int keys = QuestValue("questRaidBaseList", quest, "cost_raid_key");
			if (keys == 0 || p.RaidKeys < keys) return Fail(LessItem, "no raid key");
			p.AddItem(90, 0, -keys);
		}
		// The point under way keeps its time: full that many intervals later.
		p.Home.StaminaMaxTime = Math.Max(p.Home.StaminaMaxTime, NowMsec()) + stamina * StaminaRecoverySec * 1000L;
		var battle = new GameBattle { Id = nextUniqueId++, QuestId = quest };
		battles[p] = battle;
		var reply = QuestBattleReply(battle);
		int friend = Int(form, "friend_id");
		GamePlayer helper = PlayersByAccount.Values.FirstOrDefault(o => o != p && o.UserId == friend);
		if (helper != null && helper.Heroes.Count > 0) reply["friend_hero"] = new Dictionary<string, object> { ["hero"] = Leader(helper), ["crew_list"] = new List<object>() };
		if (expedition)
		{
			reply.Remove("victory_conditions");
			reply.Remove("sp_ship_num");
		}
		return Ok(reply);
	}

	/// <summary>A value of a quest's row in a base data list (the raid keys its raid takes in questRaidBaseList); 0 when the
	/// quest has no row there.</summary>
	static int QuestValue(string list, int questId, string field)
	{
		foreach (var row in BaseList(list))
			if ((int)row["id"] == questId) return (int)row[field];
		return 0;
	}

	/// <summary>The level a hero's experience reaches in its growth type's table (heroList, heroGrowthTypeList).</summary>
	static int HeroLevel(int heroId, int exp)
	{
		int growth = (int?)BaseList("heroList").FirstOrDefault(h => (int)h["id"] == heroId)?["growth_type"] ?? 1;
		var levels = BaseList("heroGrowthTypeList").First(g => (int)g["growth_type"] == growth)["level"].AsArray();
		return levels.Where(l => (int)l["req_exp"] <= exp).Max(l => (int)l["level_id"]);
	}

	/// <summary>A player's experience, 50 a quest cleared, and the level it reaches in the userLevelList.</summary>
	static int PlayerExp(GamePlayer p) => 50 * p.ClearedQuests.Count;

	static int PlayerLevel(GamePlayer p)
	{
		return BaseList("userLevelList").Where(l => (int)l["req_exp"] <= PlayerExp(p)).Max(l => (int)l["level_id"]);
	}

	Dictionary<string, object> QuestBattleReply(GameBattle battle) => new Dictionary<string, object>
	{
		["quest_battle_id"] = battle.Id,
		["enemy_pos_x"] = 0.0, ["enemy_pos_y"] = 60.0, ["enemy_dir"] = 180.0,
		["enemy_ships"] = EnemyFleet(battle.QuestId, battle.Round),
		["victory_conditions"] = new List<object> { new Dictionary<string, object> { ["cond_tgt"] = 0, ["ship_index"] = 0, ["tgt_index"] = -1 } },
		["sp_ship_num"] = 0,
	};

	/// <summary>
	/// The enemy fleet of a quest's round, by the battle its row names (rts_id): one ship a ten battles (up to three),
	/// each with a hero and two objects whose HP and attack grow with the battle; the first ship drops its treasure.
	/// A hard quest meets its normal quest's fleet (its twin names the same battle), whose heroes the client scales by
	/// the hard area's mapList ratios (CharaBase.SetHardModeRatio).
	/// </summary>
	List<object> EnemyFleet(int quest, int round)
	{
		quest = (int?)QuestRow(quest)?["rts_id"] ?? quest;
		int count = Math.Min(3, 1 + (quest - 1) / 10);
		var fleet = new List<object>();
		for (int i = 0; i < count; i++)
		{
			int level = quest + round;
			fleet.Add(new Dictionary<string, object>
			{
				["key"] = -(quest * 100 + round * 10 + i + 1), ["ship_id"] = 1 + i, ["level"] = level, ["sortie_index"] = i, ["is_drop"] = i == 0 ? 1 : 0,
				["plunder_gold"] = 50 * level, ["plunder_food"] = 50 * level,
				["soldiers"] = new List<object> { new Dictionary<string, object> { ["hero"] = new Dictionary<string, object> { ["user_hero_id"] = -(quest * 100 + i + 1), ["hero_id"] = 1 + i, ["level"] = level, ["hp"] = 100 * level, ["atk"] = 10 * level }, ["crew_list"] = new List<object>() } },
				["objdata"] = new List<object>
				{
					new Dictionary<string, object> { ["index"] = 0, ["obj_id"] = 1, ["level"] = level, ["hp"] = 200 * level, ["atk"] = 0 },
					new Dictionary<string, object> { ["index"] = 1, ["obj_id"] = 2, ["level"] = level, ["hp"] = 100 * level, ["atk"] = 15 * level },
				},
			});
		}
		return fleet;
	}

	/// <summary>
	/// The sortie formation goes on the player's ships: each ship named takes its sortie index and
	/// its hero (0: none), so the user data sent later shows the fleet as it sailed.
	/// </summary>
	void Sortie(Dictionary<string, string> form, GamePlayer p)
	{
		string[] ships = form.GetValueOrDefault("user_ship_id", "").Split('_'), heroes = form.GetValueOrDefault("user_hero_id", "").Split('_'), sorties = form.GetValueOrDefault("sortie_index", "").Split('_');
		for (int i = 0; i < ships.Length && i < heroes.Length && i < sorties.Length; i++)
		{
			var ship = p.Ships.FirstOrDefault(s => s["key"].ToString() == ships[i]);
			if (ship == null) continue;
			ship["sortie_index"] = int.Parse(sorties[i]);
			var hero = p.Heroes.FirstOrDefault(h => h["user_hero_id"].ToString() == heroes[i]);
			// A hero is on one ship at a time: the ship's hero before leaves it, and the hero leaves the ship it was on.
			foreach (var h in p.Heroes) if (h != hero && h["user_ship_id"].ToString() == ship["key"].ToString()) h["user_ship_id"] = 0L;
			if (hero != null) foreach (var other in p.Ships) if (other != ship && other["soldiers"] is List<object> on) on.RemoveAll(o => ((Dictionary<string, object>)o)["hero"] is Dictionary<string, object> h && h["user_hero_id"].ToString() == heroes[i]);
			if (hero != null) hero["user_ship_id"] = ship["key"];
			// The hero on board the mother ship (ship 1, MOTHER in the client's ship table) leads the fleet.
			if (hero != null && Convert.ToInt32(ship["ship_id"]) == 1) foreach (var h in p.Heroes) h["is_leader"] = h == hero ? 1 : 0;
			ship["soldiers"] = hero == null ? new List<object>() : new List<object> { new Dictionary<string, object> { ["hero"] = hero, ["crew_list"] = new List<object>() } };
		}
	}

	/// <summary>The defence formation is kept apart from the sortie's, each ship named with its index and hero.</summary>
	static void Defend(Dictionary<string, string> form, GamePlayer p)
	{
		string[] ships = form.GetValueOrDefault("user_ship_id", "").Split('_'), heroes = form.GetValueOrDefault("user_hero_id", "").Split('_'), sorties = form.GetValueOrDefault("sortie_index", "").Split('_');
		for (int i = 0; i < ships.Length && i < heroes.Length && i < sorties.Length; i++)
			if (long.TryParse(ships[i], out long key) && p.Ships.Any(s => Convert.ToInt64(s["key"]) == key)) p.Defence[key] = (int.Parse(sorties[i]), long.Parse(heroes[i]));
	}

	/// <summary>The fleet a PvP opponent defends with: its defence formation, as its defence window shows it, the ships out of it left out (its whole fleet while none is set).</summary>
	static List<Dictionary<string, object>> DefenceFleet(GamePlayer o) => o.Defence.Count == 0 ? o.Ships
		: o.Ships.Select(s => DefenceShip(o, s)).Where(s => (int)s["sortie_index"] != -1).ToList();

	/// <summary>A ship as the defence window shows it: in the defence at its index with its hero, or out of it (-1).</summary>
	static Dictionary<string, object> DefenceShip(GamePlayer p, Dictionary<string, object> ship)
	{
		bool set = p.Defence.TryGetValue(Convert.ToInt64(ship["key"]), out var defence);
		var hero = set ? p.Heroes.FirstOrDefault(h => Convert.ToInt64(h["user_hero_id"]) == defence.hero) : null;
		return new Dictionary<string, object>(ship)
		{
			["sortie_index"] = set ? defence.sortie : -1,
			["soldiers"] = hero == null ? new List<object>() : new List<object> { new Dictionary<string, object> { ["hero"] = hero, ["crew_list"] = new List<object>() } },
		};
	}

	List<object> Helpers(GamePlayer p) => PlayersByAccount.Values.Where(o => o != p).Take(10).Select(o => (object)FriendProfile(p, o)).ToList();

	int PvPPoint(GamePlayer p) => ArenaOf(p).LeaguePoint;

	/// <summary>The rank of a point count among the players (1: the most points).</summary>
	int PvPRank(int point, GamePlayer p) => 1 + PlayersByAccount.Values.Count(o => o != p && PvPPoint(o) > point);
}
