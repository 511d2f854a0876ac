// Stand-in for the game server's guild-versus-guild and guild chain routes (game/Gvg*.do,
// game/GuildChain*.do): each guild holds three locations, its members' defence decks on them, its
// GvG points and its battle logs. The rival on the map is the first other guild. GvgPhase is the
// phase that every map is in: 1 preparation (decks are set), 2 battle (rival locations are
// attacked), 3 results. An attack on a location is fought in rounds: one a defence deck set there,
// in the order they were set, then the location's guard fleet with its treasure boxes.
namespace Servers;

public sealed partial class StandInServer
{
	public const int GvgLocationsPerGuild = 3;
	public const int GvgDeckLimit = 3;
	/// <summary>The treasure boxes a location holds: each taken box is a point.</summary>
	public const int GvgLocationPoint = 3;
	/// <summary>The ship object that is a treasure box (ClShipObjectData row).</summary>
	public const int GvgTreasureObject = 3;
	public const int GvgWrongPhase = 2301;
	/// <summary>The guild ranking (guildRankingList row) that counts guild chain points.</summary>
	public const int GuildChainRankingId = 4;
	/// <summary>The guild ranking (guildRankingList row) that counts GvG points.</summary>
	public const int GvgRankingId = 5;
	public const int GuildChainStaminaMax = 3;
	/// <summary>The battle logs on a page of a guild's whole log.</summary>
	public const int GvgLogPage = 10;

	public int GvgPhase = 1;

	public sealed class GvgDeck
	{
		public GamePlayer Player;
		public int LocationId;
		public int Index;
		public List<long> Ships = new List<long>();
		public List<long> Heroes = new List<long>();
		public List<long> Sort = new List<long>();
	}

	public sealed class GameGuildGvg
	{
		public readonly List<GvgDeck> Decks = new List<GvgDeck>();
		public readonly Dictionary<int, int> PointRobbed = new Dictionary<int, int>();
		public readonly List<Dictionary<string, object>> GvgLogs = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> ChainLogs = new List<Dictionary<string, object>>();
		public int Point;
		public int ChainPoint;
		public readonly Dictionary<int, int> MemberChainPoint = new Dictionary<int, int>();
		/// <summary>The chain ranking reward of the last term, sent with each member's guild data once.</summary>
		public readonly Dictionary<GamePlayer, Dictionary<string, object>> ChainReward = new Dictionary<GamePlayer, Dictionary<string, object>>();
		/// <summary>The GvG term and season results of the last term, sent with each member's guild data once.</summary>
		public readonly Dictionary<GamePlayer, Dictionary<string, object>> TermResult = new Dictionary<GamePlayer, Dictionary<string, object>>();
		public readonly Dictionary<GamePlayer, Dictionary<string, object>> SeasonResult = new Dictionary<GamePlayer, Dictionary<string, object>>();
	}

	readonly Dictionary<int, GameGuildGvg> gvg = new Dictionary<int, GameGuildGvg>();

	/// <summary>An attack readied on a location: its attacker and the round it is in.</summary>
	sealed class GvgAttack
	{
		public GamePlayer Player;
		public int LocationId;
		public int Round = 1;
	}

	readonly Dictionary<int, GvgAttack> gvgAttacks = new Dictionary<int, GvgAttack>();

	public GameGuildGvg GvgOf(GameGuild guild) => gvg.TryGetValue(guild.Id, out var g) ? g : gvg[guild.Id] = new GameGuildGvg();

	// Two rival guilds hold a map each, whose points are their locations: the guild founded first
	// has map A with locations 1-3, its rival map B with locations 4-6.
	bool FirstOfPair(GameGuild guild) => Rival(guild) == null || guild.Id < Rival(guild).Id;

	IEnumerable<int> Locations(GameGuild guild) => Enumerable.Range(FirstOfPair(guild) ? 1 : 1 + GvgLocationsPerGuild, GvgLocationsPerGuild);

	string MapOf(GameGuild guild) => guild == null || FirstOfPair(guild) ? "gvg_map_a.prefab" : "gvg_map_b.prefab";

	GameGuild Rival(GameGuild guild) => guild == null ? null : Guilds.Values.FirstOrDefault(g => g != guild);

	// The location of the player's guild or of its rival.
	GameGuild LocationOwner(GamePlayer p, int locationId) => new[] { GuildOf(p), Rival(GuildOf(p)) }.FirstOrDefault(g => g != null && Locations(g).Contains(locationId));

	void AddGvgRoutes()
	{
		Game("game/GvgMap.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			return Ok(new()
			{
				["phase_id"] = GvgPhase, ["start_time"] = NowMsec() - 3600000, ["end_time"] = NowMsec() + 3600000,
				["my_guild"] = GvgGuild(guild, p), ["enmy_guild"] = GvgGuild(Rival(guild), null),
				["map_data"] = new Dictionary<string, object> { ["defence_map_tex"] = MapOf(guild), ["attack_map_tex"] = Rival(guild) == null ? "gvg_map_b.prefab" : MapOf(Rival(guild)), ["provision_bgm"] = "gvg_provision", ["battle_bgm"] = "gvg_battle", ["result_bgm"] = "gvg_result" },
				["last_gvg_access"] = NowMsec(), ["help_url"] = BaseUrl + "/help/gvg", ["map_logs"] = new List<object>(),
			});
		});
		Game("game/GvgLocation.do", true, (form, p) =>
		{
			var owner = LocationOwner(p, Int(form, "location_id"));
			if (owner == null) return Fail(DataNotExist, "no such location");
			var decks = GvgOf(owner).Decks.Where(d => d.LocationId == Int(form, "location_id"));
			return Ok(new()
			{
				// each deck's ships with the heroes on them, as the deck's round fights them
				["location_decks"] = decks.Select((d, i) => (object)new Dictionary<string, object> { ["member_name"] = PlayerName(d.Player), ["deck"] = GvgEnemyFleet(owner, Int(form, "location_id"), i + 1) }).ToList(),
				["defense_deck_limit"] = GvgDeckLimit, ["location_deck_limit"] = GvgDeckLimit, ["bonus_color"] = 0, ["bonus_value"] = 0,
			});
		});
		Game("game/GvgSetDeck.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			int location = Int(form, "location_id");
			if (guild == null || !Locations(guild).Contains(location)) return Fail(NotGuildMember, "not a location of the player's guild");
			if (GvgPhase != 1) return Fail(GvgWrongPhase, "decks are set in the preparation only");
			var decks = GvgOf(guild).Decks;
			decks.RemoveAll(d => d.Player == p && d.LocationId == location && d.Index == Int(form, "index"));
			var deck = new GvgDeck { Player = p, LocationId = location, Index = Int(form, "index"), Ships = Longs(form, "user_ship_id"), Heroes = Longs(form, "user_hero_id"), Sort = Longs(form, "sort_index") };
			if (Int(form, "clear") != 1)
			{
				if (deck.Ships.Count == 0 || deck.Ships.Any(id => !p.Ships.Any(s => (long)s["key"] == id))) return Fail(DataNotExist, "no such ship");
				if (decks.Count(d => d.Player == p) >= GvgDeckLimit) return Fail(IllegalArgument, "too many defence decks");
				decks.Add(deck);
			}
			return Ok(new()
			{
				["update_deck"] = new Dictionary<string, object> { ["index"] = deck.Index, ["deck"] = SortieShips(deck) },
				["update_defenders"] = Defenders(guild, location),
			});
		});
		Game("game/GvgClearDeck.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			int location = Int(form, "location_id");
			if (guild == null || !Locations(guild).Contains(location)) return Fail(NotGuildMember, "not a location of the player's guild");
			if (GvgPhase != 1) return Fail(GvgWrongPhase, "decks are cleared in the preparation only");
			GvgOf(guild).Decks.RemoveAll(d => d.Player == p && d.LocationId == location);
			return Ok(new() { ["update_defenders"] = Defenders(guild, location), ["defense_deck_limit"] = GvgDeckLimit, ["location_deck_limit"] = GvgDeckLimit });
		});
		Game("game/GvgReadyBattle.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			int location = Int(form, "location_id");
			if (guild == null || LocationOwner(p, location) != Rival(guild)) return Fail(NotGuildMember, "not a location of the rival guild");
			if (GvgPhase != 2) return Fail(GvgWrongPhase, "the battle has not begun");
			int attack = (int)nextUniqueId++, rounds = GvgRounds(Rival(guild), location);
			gvgAttacks[attack] = new GvgAttack { Player = p, LocationId = location };
			var waves = Enumerable.Range(1, rounds).Select(r => (object)new Dictionary<string, object> { ["round"] = r, ["is_boss"] = 0, ["party"] = GvgEnemyFleet(Rival(guild), location, r) }).ToList();
			return Ok(new()
			{
				["first_ships"] = waves[0],
				["enemy_pos_x"] = 0, ["enemy_pos_y"] = 0, ["enemy_dir"] = 0, ["round"] = 1, ["end_round"] = rounds, ["attack_id"] = attack,
				["used_hero_id_list"] = new List<object>(), ["used_ship_id_list"] = new List<object>(),
				["save_data"] = new Dictionary<string, object> { ["enemy_ships"] = new List<object>(), ["enemy_heroes"] = new List<object>() },
				["follow_ships"] = waves.Skip(1).ToList(), ["gvg_stamina"] = 1, ["gvg_stamina_max"] = 1, ["bonus_color"] = 0, ["bonus_value"] = 0,
			});
		});
		Game("game/GvgStartBattle.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			int location = Int(form, "location_id");
			if (guild == null || LocationOwner(p, location) != Rival(guild)) return Fail(NotGuildMember, "not a location of the rival guild");
			if (GvgPhase != 2) return Fail(GvgWrongPhase, "the battle has not begun");
			var ships = Longs(form, "user_ship_id_list");
			if (ships.Count == 0 || ships.Any(id => !p.Ships.Any(s => (long)s["key"] == id))) return Fail(DataNotExist, "not the player's ship");
			if (gvgAttacks.TryGetValue(Int(form, "attack_id"), out var attack)) attack.Round = 1;
			var reply = GvgRoundReply(Rival(guild), location, 1, Int(form, "attack_id"));
			reply["end_round"] = GvgRounds(Rival(guild), location);
			reply["save_data"] = new Dictionary<string, object> { ["enemy_ships"] = new List<object>(), ["enemy_heroes"] = new List<object>() };
			reply["bonus_color"] = 0;
			reply["bonus_value"] = 0;
			return Ok(reply);
		});
		Game("game/GvgNextBattle.do", true, (form, p) =>
		{
			int location = Int(form, "location_id");
			if (!gvgAttacks.TryGetValue(Int(form, "attack_id"), out var attack) || attack.Player != p || attack.LocationId != location) return Fail(NoBattle, "no such attack");
			if (GvgPhase != 2) return Fail(GvgWrongPhase, "the battle has ended");
			var owner = LocationOwner(p, location);
			if (attack.Round >= GvgRounds(owner, location)) return Fail(IllegalArgument, "the last round has been fought");
			attack.Round++;
			return Ok(GvgRoundReply(owner, location, attack.Round, Int(form, "attack_id")));
		});
		Game("game/GvgEndBattle.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			int location = Int(form, "location_id");
			var rival = Rival(guild);
			if (guild == null || LocationOwner(p, location) != rival) return Fail(NotGuildMember, "not a location of the rival guild");
			if (GvgPhase != 2) return Fail(GvgWrongPhase, "the battle has ended");
			gvgAttacks.Remove(Int(form, "attack_id"));
			bool success = Int(form, "is_success") == 1;
			var robbed = GvgOf(rival).PointRobbed;
			// the boxes of the ships sunk count won or lost, as the client's result shows them
			int point = Math.Min(Int(form, "get_point"), GvgLocationPoint - robbed.GetValueOrDefault(location));
			robbed[location] = robbed.GetValueOrDefault(location) + point;
			GvgOf(guild).Point += point;
			var log = BattleLog(p, nextUniqueId++, location, success, point, rival.Name);
			log["replay_cmd"] = form.GetValueOrDefault("replay_cmd", "");
			GvgOf(guild).GvgLogs.Insert(0, log);
			GvgOf(rival).GvgLogs.Insert(0, new Dictionary<string, object>(log) { ["is_attack"] = 0 });	// a defence, in the attacked guild's log
			return Ok(new() { ["result"] = new Dictionary<string, object> { ["guild_chain_point"] = point } });
		});
		Game("game/GvgGetBattleLog.do", true, (form, p) =>
		{
			if (!Guilds.TryGetValue(Int(form, "guild_id"), out var guild)) return Fail(DataNotExist, "no such guild");
			int location = Int(form, "location_id", -1);
			// as the player's guild sees them: a battle is logged on both sides, an attack on the rival's location in the player's guild as its attack
			var all = GvgOf(GuildOf(p) ?? guild).GvgLogs;
			var logs = all.Where(l => location == -1 || (int)l["location_id"] == location).ToList();
			// max_count is the pages the guild's whole log takes (GvGLogWindow lists a menu entry a page), offset the page asked for; a location's log (offset -1) comes whole
			int offset = Int(form, "offset");
			return Ok(new() { ["logs"] = (offset < 0 ? logs : logs.Skip(offset * GvgLogPage).Take(GvgLogPage)).ToList(), ["max_count"] = (all.Count + GvgLogPage - 1) / GvgLogPage });
		});
		Game("game/GuildChainEndQuestBattle.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null) return Fail(NotGuildMember, "not in a guild");
			bool success = Int(form, "is_success") == 1;
			int point = success ? 10 : 0;
			var log = BattleLog(p, nextUniqueId++, 0, success, point, "");
			log["rank_point"] = point;
			GvgOf(guild).ChainPoint += point;
			GvgOf(guild).MemberChainPoint[p.UserId] = GvgOf(guild).MemberChainPoint.GetValueOrDefault(p.UserId) + point;
			GvgOf(guild).ChainLogs.Insert(0, log);
			return Ok(new() { ["result"] = new Dictionary<string, object> { ["guild_chain_point"] = point } });
		});
		Game("game/GuildChainGetBattleLog.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null) return Fail(NotGuildMember, "not in a guild");
			// sort type 0 by time (the newest first), 1 by points
			var logs = GvgOf(guild).ChainLogs.OrderByDescending(l => Int(form, "sort_type") == 1 ? (int)l["rank_point"] : 0).Select(l => (object)new Dictionary<string, object>(l) { ["attack_log_id"] = l["log_id"] });
			return Ok(new() { ["logs_attack"] = logs.ToList() });
		});
	}

	/// <summary>
	/// Ends the guild chain term: the guilds are ranked by their chain points, each member of a
	/// guild that scored gets the rank's reward in the present box, and the points start again.
	/// </summary>
	public void EndGuildChainTerm()
	{
		lock (stateLock)
		{
			var ranked = Guilds.Values.Where(g => GvgOf(g).ChainPoint > 0).OrderByDescending(g => GvgOf(g).ChainPoint).ToList();
			for (int i = 0; i < ranked.Count; i++)
			{
				var reward = ChainRankReward(i + 1);
				var state = GvgOf(ranked[i]);
				var rank = new Dictionary<string, object> { ["rank"] = i + 1, ["reward"] = new Dictionary<string, object> { ["start_rank"] = i + 1, ["end_rank"] = i + 1, ["items"] = new[] { Item(reward) } } };
				foreach (var member in ranked[i].Members)
				{
					state.ChainReward[member.Player] = rank;
					member.Player.Presents.Add(NewPresent("guild chain rank " + (i + 1), reward.Category, reward.Id, reward.Num));
				}
			}
			foreach (var guild in Guilds.Values)
			{
				GvgOf(guild).ChainPoint = 0;
				GvgOf(guild).MemberChainPoint.Clear();
				foreach (var member in guild.Members) member.Player.GuildChainStamina = GuildChainStaminaMax;
			}
		}
	}

	// A guild chain rank's reward: 3 of item 1 for the first, 2 for the second, 1 for the others.
	static GameItem ChainRankReward(int rank) => new GameItem { Category = 1, Id = 1, Num = Math.Max(1, 4 - rank) };

	/// <summary>
	/// The guild chain ranking: the guilds that scored, by their chain points, the player's guild
	/// among the near ones, and the rewards that the term's end hands out by rank.
	/// </summary>
	Dictionary<string, object> GuildChainRanking(GamePlayer p) => GuildRanking(p, GuildChainRankingId, Guilds.Values.Where(g => GvgOf(g).ChainPoint > 0), g => GvgOf(g).ChainPoint);

	/// <summary>The GvG ranking: every guild by its GvG points of the term, as the term's end ranks them (its rewards are the same).</summary>
	Dictionary<string, object> GvgRanking(GamePlayer p) => GuildRanking(p, GvgRankingId, Guilds.Values, g => GvgOf(g).Point);

	Dictionary<string, object> GuildRanking(GamePlayer p, int rankingId, IEnumerable<GameGuild> guilds, Func<GameGuild, int> point)
	{
		var ranked = guilds.OrderByDescending(point).ThenBy(g => g.Id).ToList();
		var rows = ranked.Select((g, i) => new Dictionary<string, object>(RankingGuild(g)) { ["point"] = point(g), ["rank"] = i + 1 }).ToList();
		return new Dictionary<string, object>
		{
			["ranking_id"] = rankingId, ["start_time"] = NowMsec(), ["end_time"] = NowMsec() + RankingTermMsec,
			["start_reward_time"] = NowMsec() + RankingTermMsec, ["end_reward_time"] = NowMsec() + 2 * RankingTermMsec,
			["top_guilds"] = rows.ToList<object>(), ["near_guilds"] = Around(ranked, GuildOf(p)).Select(g => (object)rows[ranked.IndexOf(g)]).ToList(),
			["reward_guilds"] = new[] { (1, 1), (2, 2), (3, Math.Max(3, Guilds.Count)) }.Select(r => (object)new Dictionary<string, object>
			{
				["start_rank"] = r.Item1, ["end_rank"] = r.Item2, ["items"] = new[] { Item(ChainRankReward(r.Item1)) },
			}).ToList(),
			["pre_top_guilds"] = new List<object>(),
		};
	}

	/// <summary>
	/// Ends the GvG term: each guild gets its result against its rival (the points each side took)
	/// and its season rank by points, with the rank's reward in its members' present boxes; the
	/// points and the taken locations start again.
	/// </summary>
	public void EndGvgTerm()
	{
		lock (stateLock)
		{
			var ranked = Guilds.Values.OrderByDescending(g => GvgOf(g).Point).ToList();
			for (int i = 0; i < ranked.Count; i++)
			{
				var guild = ranked[i];
				var rival = Rival(guild);
				int mine = GvgOf(guild).Point, theirs = rival == null ? 0 : GvgOf(rival).Point;
				var term = new Dictionary<string, object>
				{
					["my_point"] = mine, ["my_point_max"] = GvgLocationPoint * GvgLocationsPerGuild, ["my_revival"] = 0,
					["en_point"] = theirs, ["en_point_max"] = GvgLocationPoint * GvgLocationsPerGuild, ["en_revival"] = 0, ["en_name"] = rival?.Name ?? "",
					["result_info_text"] = mine > theirs ? "win" : mine < theirs ? "lose" : "draw",
				};
				var reward = ChainRankReward(i + 1);
				var season = new Dictionary<string, object> { ["battle_result"] = new[] { term }, ["rewards"] = new[] { Item(reward) }, ["rank"] = i + 1 };
				foreach (var member in guild.Members)
				{
					GvgOf(guild).TermResult[member.Player] = term;
					GvgOf(guild).SeasonResult[member.Player] = season;
					member.Player.Presents.Add(NewPresent("guild war rank " + (i + 1), reward.Category, reward.Id, reward.Num));
				}
			}
			foreach (var guild in ranked)
			{
				GvgOf(guild).Point = 0;
				GvgOf(guild).PointRobbed.Clear();
			}
		}
	}

	Dictionary<string, object> GvgGuild(GameGuild guild, GamePlayer p)
	{
		if (guild == null) return new Dictionary<string, object>
		{
			["guild_id"] = 0, ["guild_name"] = "", ["locations"] = new List<object>(), ["defenders"] = new List<object>(),
			["members"] = p == null ? new List<object>() : new List<object> { GvgMember(p, 0) }, ["point_denominator"] = 0, ["point_numerator"] = 0, ["repeat_count"] = 0,
		};
		var state = GvgOf(guild);
		return new Dictionary<string, object>
		{
			["guild_id"] = guild.Id, ["guild_name"] = guild.Name,
			["locations"] = Locations(guild).Select(id => (object)new Dictionary<string, object>
			{
				["guild_id"] = guild.Id, ["location_id"] = id, ["point_max"] = GvgLocationPoint, ["point_robbed"] = state.PointRobbed.GetValueOrDefault(id),
				["ship_defeat"] = 0, ["ship_max"] = state.Decks.Count(d => d.LocationId == id), ["bonus_color"] = 0, ["texture"] = "gvg_location", ["name"] = guild.Name,
				["hide_point"] = 0, ["is_crush"] = state.PointRobbed.GetValueOrDefault(id) >= GvgLocationPoint ? 1 : 0,
			}).ToList(),
			["defenders"] = Locations(guild).SelectMany(id => Defenders(guild, id)).ToList(),
			["members"] = guild.Members.Select(m => (object)GvgMember(m.Player, guild.Id)).ToList(),
			["point_denominator"] = GvgLocationPoint * GvgLocationsPerGuild, ["point_numerator"] = state.Point, ["repeat_count"] = 0,
		};
	}

	// The rounds of an attack on a location: its defence decks, then its guard fleet.
	int GvgRounds(GameGuild owner, int location) => GvgOf(owner).Decks.Count(d => d.LocationId == location) + 1;

	// The reply that starts a round: its fleet, the location's guild as the enemy, the first ship to sink.
	Dictionary<string, object> GvgRoundReply(GameGuild owner, int location, int round, int attack) => new Dictionary<string, object>
	{
		["enemy_ships"] = GvgEnemyFleet(owner, location, round), ["enemy_pos_x"] = 0.0, ["enemy_pos_y"] = 60.0, ["enemy_dir"] = 180.0, ["enemy_name"] = owner.Name,
		["is_boss"] = 0, ["round"] = round, ["attack_id"] = attack,
		["victory_conditions"] = new List<object> { new Dictionary<string, object> { ["cond_tgt"] = 0, ["ship_index"] = 0, ["tgt_index"] = -1 } },
	};

	// A round's fleet: the round's defence deck, its ships with their heroes (each ship with the
	// hull and cannon that the stand-in's ships carry, as it keeps no ship objects); past the decks
	// the location's guard fleet (the first quest's), whose first ship carries the treasure boxes
	// the location has left.
	List<object> GvgEnemyFleet(GameGuild owner, int location, int round)
	{
		var deck = GvgOf(owner).Decks.Where(d => d.LocationId == location).Skip(round - 1).FirstOrDefault();
		if (deck != null) return deck.Ships.Select((id, i) =>
		{
			var ship = new Dictionary<string, object>(deck.Player.Ships.First(s => (long)s["key"] == id)) { ["sortie_index"] = i };
			var hero = i < deck.Heroes.Count ? deck.Player.Heroes.FirstOrDefault(h => (long)h["user_hero_id"] == deck.Heroes[i]) : null;
			ship["soldiers"] = hero == null ? new List<object>() : new List<object> { new Dictionary<string, object> { ["hero"] = hero, ["crew_list"] = new List<object>() } };
			int level = (int)ship["level"];
			ship["objdata"] = new List<object>
			{
				new Dictionary<string, object> { ["index"] = 0, ["obj_id"] = 1, ["level"] = level, ["hp"] = 200 * level, ["atk"] = 0 },
				new Dictionary<string, object> { ["index"] = 1, ["obj_id"] = 2, ["level"] = level, ["hp"] = 100 * level, ["atk"] = 15 * level },
			};
			return (object)ship;
		}).ToList();
		var fleet = EnemyFleet(1, 0);
		var objects = (List<object>)((Dictionary<string, object>)fleet[0])["objdata"];
		for (int i = GvgOf(owner).PointRobbed.GetValueOrDefault(location); i < GvgLocationPoint; i++)
			objects.Add(new Dictionary<string, object> { ["index"] = objects.Count, ["obj_id"] = GvgTreasureObject, ["level"] = 1, ["hp"] = 50, ["atk"] = 0 });
		return fleet;
	}

	static Dictionary<string, object> GvgMember(GamePlayer p, int guildId) => new Dictionary<string, object>
	{
		["user_id"] = p.UserId, ["guild_id"] = guildId, ["name"] = PlayerName(p), ["stamina_max"] = 1, ["stamina_crnt"] = 1,
	};

	List<object> Defenders(GameGuild guild, int location) => GvgOf(guild).Decks.Where(d => d.LocationId == location).Select((d, i) => (object)new Dictionary<string, object>
	{
		["user_id"] = d.Player.UserId, ["guild_id"] = guild.Id, ["location_id"] = location, ["order"] = i + 1, ["ship_tex"] = "flag", ["sink_tex"] = "flag_sink",
	}).ToList();

	static List<object> SortieShips(GvgDeck deck) => deck.Ships.Select((id, i) => (object)new Dictionary<string, object>
	{
		["ship_id"] = id, ["sortie_index"] = i < deck.Sort.Count ? deck.Sort[i] : i, ["hero_id"] = i < deck.Heroes.Count ? deck.Heroes[i] : 0,
	}).ToList();

	static Dictionary<string, object> BattleLog(GamePlayer p, long id, int location, bool success, int point, string enemy) => new Dictionary<string, object>(LeaderHero(p))
	{
		["log_id"] = id, ["location_id"] = location, ["round"] = 1, ["user_id"] = p.UserId, ["name"] = PlayerName(p), ["level"] = PlayerLevel(p),
		["total_get_point"] = point, ["is_attack"] = 1, ["is_succeed"] = success ? 1 : 0, ["is_new"] = 1, ["battle_date"] = NowMsec(),
		["party"] = new List<object>(), ["enemy"] = new List<object>(), ["replay_cmd"] = "", ["can_replay"] = 0, ["enemy_name"] = enemy,
	};
}
