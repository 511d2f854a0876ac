// Stand-in for the game server's and the chat server's routes (friends, achievements,
// daily missions, PvP logs, leagues, rankings and the chat): answered from the in-memory players and
// the state kept here, in the JSON shape that the response classes read.
namespace Servers;

public sealed partial class StandInServer
{
	// ResCode values of these routes (ResCode.cs).
	public const int FriendRequestSelf = 20001;
	public const int FriendRequestNotFound = 20003;
	public const int FriendMaxOver = 20004, FriendTargetMaxOver = 20005;
	/// <summary>The friends a player may hold (friend_num_max).</summary>
	public const int FriendMax = 20;
	public const int GroupAlreadyEntried = 1803;
	/// <summary>The guild points a message to the guild gains (a guess).</summary>
	public const int GuildChatPoint = 1;

	/// <summary>Friend status of one player towards another: 1 requested, 2 request received, 3 friends.</summary>
	public const int FriendRequested = 1, FriendReceived = 2, FriendFriend = 3;

	/// <summary>The achievements that exist: finish the intro (1, which the intro's end claims), then clear 3, 5 quests (the id's count), each paying 10 CP.</summary>
	public static readonly int[] AchievementQuests = { 0, 3, 5 };

	/// <summary>The PvP cost a player holds at most (and starts with).</summary>
	public const int PvPCostMax = 5;
	public const int PvPCostRecoverySec = 600;
	/// <summary>The grand arena's cost a player holds at most (and starts with).</summary>
	public const int GACostMax = 5;
	public const int GACostRecoverySec = 600;
	/// <summary>A ranking's term from now, and the reward period after it (a guess: a week each); times go in msec, as the client reads them.</summary>
	public const long RankingTermMsec = 7L * 24 * 3600 * 1000;

	public sealed class ChatMessage
	{
		public long Uid;
		public string Cat;
		public int Chan;
		public int UserId;
		public string User;
		public string Msg;
	}

	public sealed class ArenaState
	{
		public readonly Dictionary<int, int> Friends = new Dictionary<int, int>();
		public readonly HashSet<int> NewFriends = new HashSet<int>();
		public readonly HashSet<int> ReceivedAchievements = new HashSet<int>();
		public readonly HashSet<int> ReceivedDailyMissions = new HashSet<int>();
		public readonly List<Dictionary<string, object>> PvPAttackLogs = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> PvPDefenceLogs = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> GAAttackLogs = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> GADefenceLogs = new List<Dictionary<string, object>>();
		public readonly HashSet<int> ChatRooms = new HashSet<int>();
		public int LeaguePoint;
		/// <summary>When the PvP cost is full again: it recovers one battle every PvPCostRecoverySec.</summary>
		public long PvPCostMaxTime = NowMsec();
		/// <summary>The PvP battles the player may still start (ConsumePvPCost.do takes one).</summary>
		public int PvPCost
		{
			get => PvPCostMax - (int)((Math.Max(0, PvPCostMaxTime - NowMsec()) + PvPCostRecoverySec * 1000L - 1) / (PvPCostRecoverySec * 1000L));
			set => PvPCostMaxTime = NowMsec() + (long)(PvPCostMax - value) * PvPCostRecoverySec * 1000L;
		}
		/// <summary>When the grand arena's cost is full again: it recovers one battle every GACostRecoverySec.</summary>
		public long GACostMaxTime = NowMsec();
		/// <summary>The grand arena battles the player may still start (StartGABattle.do takes one).</summary>
		public int GACost
		{
			get => GACostMax - (int)((Math.Max(0, GACostMaxTime - NowMsec()) + GACostRecoverySec * 1000L - 1) / (GACostRecoverySec * 1000L));
			set => GACostMaxTime = NowMsec() + (long)(GACostMax - value) * GACostRecoverySec * 1000L;
		}
		/// <summary>The grand arena's three decks of each type (3 attack, 4 defence), as SetGADeck.do sent them.</summary>
		public readonly Dictionary<int, IEnumerable<object>> GADecks = new Dictionary<int, IEnumerable<object>>();
		public int GuildChatPoints;
		/// <summary>The result of the PvP league's term ended (before, after, reward, start, end), until GetLeagueResult.do hands it over.</summary>
		public Dictionary<string, object> LeagueResult;
	}

	public readonly Dictionary<int, ArenaState> Arena = new Dictionary<int, ArenaState>();
	public readonly Dictionary<int, string> ChatGroupRooms = new Dictionary<int, string>();
	public readonly List<ChatMessage> ChatMessages = new List<ChatMessage>();
	public readonly List<long> ChatReports = new List<long>();
	/// <summary>The battles fought in the PvP league, as its replay log lists them.</summary>
	public readonly List<Dictionary<string, object>> LeagueReplayLogs = new List<Dictionary<string, object>>();
	/// <summary>The matches fought in the grand arena league, as its replay log lists them.</summary>
	public readonly List<Dictionary<string, object>> GALeagueReplayLogs = new List<Dictionary<string, object>>();
	long nextChatUid = 1;

	public ArenaState ArenaOf(GamePlayer p)
	{
		if (!Arena.TryGetValue(p.UserId, out var state)) Arena[p.UserId] = state = new ArenaState();
		return state;
	}

	GamePlayer PlayerById(int userId) => PlayersByAccount.Values.FirstOrDefault(o => o.UserId == userId);

	/// <summary>The ships of a player's grand arena defence deck (or of its deck of another type: 3 attack) (index 0 to 2, as SetGADeck.do set it) at their places with their heroes; the whole fleet while no such deck is set.</summary>
	List<Dictionary<string, object>> GADefenceParty(GamePlayer o, int index, int type = 4)
	{
		var deck = ArenaOf(o).GADecks.GetValueOrDefault(type)?.Cast<Dictionary<string, object>>().ElementAtOrDefault(index);
		if (deck == null) return o.Ships;
		return ((List<Dictionary<string, object>>)deck["deck"]).Select(d => (ship: o.Ships.FirstOrDefault(s => Convert.ToInt64(s["key"]) == Convert.ToInt64(d["ship_id"])),
			hero: o.Heroes.FirstOrDefault(h => Convert.ToInt64(h["user_hero_id"]) == Convert.ToInt64(d["hero_id"])), place: d["sortie_index"])).Where(d => d.ship != null)
			.Select(d => new Dictionary<string, object>(d.ship) { ["sortie_index"] = d.place,
				["soldiers"] = d.hero == null ? new List<object>() : new List<object> { new Dictionary<string, object> { ["hero"] = d.hero, ["crew_list"] = new List<object>() } } }).ToList();
	}

	/// <summary>A revenge's opponent: the attacker of the player's defence log (of PvP or the grand arena) that it names, or null (no such log); the log is kept until the battle's end marks it avenged.</summary>
	GamePlayer RevengeOpponent(GamePlayer p, List<Dictionary<string, object>> logs, long logId)
	{
		var log = logs.FirstOrDefault(l => Convert.ToInt64(l["defence_log_id"]) == logId);
		revengeLogs[p] = log;
		return log == null ? null : PlayerById(Convert.ToInt32(log["user_id"]));
	}

	partial void AddArenaUserData(GamePlayer p, Dictionary<string, object> userData);

	partial void AddArenaRoutes()
	{
		// Friends: a request marks both players, an accept makes them friends (neither past
		// FriendMax friends), a deny or a release drops both sides.
		Game("game/RequestFriend.do", true, (form, p) =>
		{
			var other = PlayerById(Int(form, "user_id"));
			if (other == null) return Fail(FriendRequestNotFound, "no such user");
			if (other == p) return Fail(FriendRequestSelf, "a request to oneself");
			if (ArenaOf(p).Friends.ContainsKey(other.UserId)) return Fail(IllegalArgument, "already requested or friends");
			if (FriendsFull(p)) return Fail(FriendMaxOver, "friends full");
			if (FriendsFull(other)) return Fail(FriendTargetMaxOver, "the player's friends full");
			SetFriend(p, other, FriendRequested, FriendReceived);
			return Ok();
		});
		Game("game/AcceptFriendRequest.do", true, (form, p) =>
		{
			var other = PlayerById(Int(form, "user_id"));
			if (other == null || ArenaOf(p).Friends.GetValueOrDefault(other.UserId) != FriendReceived) return Fail(DataNotExist, "no such request");
			if (FriendsFull(p)) return Fail(FriendMaxOver, "friends full");
			if (FriendsFull(other)) return Fail(FriendTargetMaxOver, "the player's friends full");
			SetFriend(p, other, FriendFriend, FriendFriend);
			return Ok();
		});
		Game("game/DenyFriendRequest.do", true, (form, p) =>
		{
			var other = PlayerById(Int(form, "user_id"));
			if (other == null || ArenaOf(p).Friends.GetValueOrDefault(other.UserId) != FriendReceived) return Fail(DataNotExist, "no such request");
			DropFriend(p, other);
			return Ok();
		});
		Game("game/ReleaseFriend.do", true, (form, p) =>
		{
			var other = PlayerById(Int(form, "user_id"));
			if (other == null || ArenaOf(p).Friends.GetValueOrDefault(other.UserId) != FriendFriend) return Fail(DataNotExist, "not a friend");
			DropFriend(p, other);
			return Ok();
		});
		Game("game/SearchFriend.do", true, (form, p) =>
		{
			var other = PlayerById(Int(form, "friend_code") - 100000);
			// No player has this friend code: a reply with no friend, which the window shows as not found.
			if (other == null) return Ok();
			return Ok(new() { ["friend"] = FriendProfile(p, other) });
		});
		Game("game/ReadFriend.do", true, (form, p) =>
		{
			int target = Int(form, "target");
			var state = ArenaOf(p);
			state.NewFriends.RemoveWhere(id => ((target & 1) != 0 && state.Friends.GetValueOrDefault(id) == FriendFriend)
				|| ((target & 2) != 0 && state.Friends.GetValueOrDefault(id) == FriendReceived));
			return Ok();
		});

		// Achievements and daily missions: reached by the quests cleared, received once.
		Game("game/GetUserAchievement.do", true, (form, p) => Ok(new() { ["achievements"] = Enumerable.Range(1, AchievementQuests.Length).Select(id => (object)Achievement(p, id)).ToList() }));
		Game("game/ReceiveUserAchievementItem.do", true, (form, p) =>
		{
			int id = Int(form, "achievement_id");
			if (id < 1 || id > AchievementQuests.Length) return Fail(DataNotExist, "no such achievement");
			if (!Reached(p, id)) return Fail(IllegalArgument, "achievement not reached");
			if (!ArenaOf(p).ReceivedAchievements.Add(id)) return Fail(IllegalArgument, "already received");
			p.CpFree += 10;
			return id < AchievementQuests.Length ? Ok(new() { ["next"] = Achievement(p, id + 1) }) : Ok();
		});
		Game("game/GetUserDailyMission.do", true, (form, p) => Ok(new() { ["missions"] = Enumerable.Range(1, 3).Select(id => (object)DailyMission(p, id)).ToList() }));
		Game("game/ReceiveUserDailyMissionItem.do", true, (form, p) =>
		{
			int id = Int(form, "mission_id");
			if (id < 1 || id > 3) return Fail(DataNotExist, "no such mission");
			if (p.ClearedQuests.Count < id) return Fail(IllegalArgument, "mission not completed");
			if (!ArenaOf(p).ReceivedDailyMissions.Add(id)) return Fail(IllegalArgument, "already received");
			p.Gold += 100;
			return Ok();
		});

		// PvP: the logs (read ones lose their new mark), the fleets, the season's reward.
		Game("game/GetPvPLog.do", true, (form, p) => Ok(new() { ["logs_attack"] = ArenaOf(p).PvPAttackLogs, ["logs_defence"] = ArenaOf(p).PvPDefenceLogs }));
		Game("game/OpenPvPLog.do", true, (form, p) =>
		{
			var ids = Longs(form, "read_ids");
			foreach (var log in ArenaOf(p).PvPDefenceLogs.Where(l => ids.Contains((long)l["defence_log_id"]))) log["is_new"] = 0;
			return Ok();
		});
		Game("game/GetPvPParty.do", true, (form, p) => Ok(new()
		{
			["party_list"] = Longs(form, "user_ids").Select(id => PlayerById((int)id)).Where(o => o != null)
				.Select(o => (object)new Dictionary<string, object> { ["user_id"] = o.UserId, ["party"] = o.Ships }).ToList(),
		}));
		Game("game/GetPvPRewardInfo.do", true, (form, p) => Ok(new()
		{
			["rank"] = Int(form, "is_first") == 1 ? 0 : LeagueRank(p),
			["next_start"] = NowMsec(), ["next_end"] = NowMsec() + RankingTermMsec, ["next_end_margin"] = 0,
		}));

		// Leagues (PvP and grand arena alike): one league of every player, ranked by league point.
		Game("game/GetLeagueMenu.do", true, (form, p) => Ok(new() { ["pvp"] = LeagueMenu(p), ["ga"] = LeagueMenu(p, false) }));
		Game("game/GetGALog.do", true, (form, p) => Ok(new() { ["logs_attack"] = ArenaOf(p).GAAttackLogs, ["logs_defence"] = ArenaOf(p).GADefenceLogs }));
		Game("game/OpenGALog.do", true, (form, p) =>
		{
			var ids = Longs(form, "defence_log_ids");
			foreach (var log in ArenaOf(p).GADefenceLogs.Where(l => ids.Contains((long)l["defence_log_id"]))) log["is_new"] = 0;
			return Ok();
		});
		// The grand arena's decks: each of the three slots sends its ships, heroes and places joined by '_'.
		Game("game/SetGADeck.do", true, (form, p) =>
		{
			int type = Int(form, "is_defense") == 1 ? 4 : 3;
			ArenaOf(p).GADecks[type] = Enumerable.Range(1, 3).Select(i => (object)new Dictionary<string, object>
			{
				["type"] = type, ["index"] = i,
				["deck"] = Longs(form, "user_ship_id_" + i).Zip(Longs(form, "user_hero_id_" + i), Longs(form, "sortie_index_" + i))
					.Select(d => new Dictionary<string, object> { ["ship_id"] = d.First, ["hero_id"] = d.Second, ["sortie_index"] = d.Third }).ToList(),
			}).ToList();
			return Ok();
		});
		Game("game/GetLeagueTerm.do", true, (form, p) => Ok(new()
		{
			["terms"] = new[] { new Dictionary<string, object> { ["term_id"] = 1, ["name"] = "term 1", ["leagues"] = new[] { 1 }, ["reward_grant_time"] = (Now() + 24L * 3600) * 1000, ["league_data"] = League(p) } },
			["ranking_players"] = LeaguePlayers().Select(o => (object)LeagueRankingPlayer(o)).ToList(), ["rank_info"] = "",
		}));
		Game("game/GetLeagueRanking.do", true, (form, p) => Ok(new() { ["ranking_players"] = LeaguePlayers().Select(o => (object)LeagueRankingPlayer(o)).ToList() }));
		Game("game/GetLeagueRankingReward.do", true, (form, p) => Ok(new()
		{
			["reward_list"] = new[] { new Dictionary<string, object> { ["start_rank"] = 1, ["end_rank"] = 3, ["end_rank_point"] = 0, ["items"] = new[] { Item(new GameItem { Category = 1, Id = 0, Num = 100 }) } } },
		}));
		Game("game/GetLeaguePlayerInfo.do", true, (form, p) =>
		{
			var other = PlayerById(Int(form, "user_id"));
			if (other == null) return Fail(DataNotExist, "no such user");
			// The grand arena league (league_type 6) shows the player's three defence decks.
			bool ga = Int(form, "league_type") == 6;
			return Ok(new() { ["last_attack_time"] = 0, ["history"] = new[] { League(other) }, ["party1"] = ga ? GADefenceParty(other, 0) : other.Ships,
				["party2"] = ga ? GADefenceParty(other, 1) : new List<Dictionary<string, object>>(), ["party3"] = ga ? GADefenceParty(other, 2) : new List<Dictionary<string, object>>() });
		});
		Game("game/GetLeagueReplayLog.do", true, (form, p) => Ok(new() { ["replay_logs"] = Int(form, "league_type") == 1 ? LeagueReplayLogs : GALeagueReplayLogs }));
		Game("game/GetLeagueResult.do", true, (form, p) =>
		{
			var result = ArenaOf(p).LeagueResult;
			ArenaOf(p).LeagueResult = null;
			return Ok(new() { ["result"] = result });
		});

		// Rankings: every player by league point.
		Game("game/GetUserRanking.do", true, (form, p) => Ok(new()
		{
			["ranking_id"] = Int(form, "ranking_id"), ["start_time"] = NowMsec(), ["end_time"] = NowMsec() + RankingTermMsec,
			["start_reward_time"] = NowMsec() + RankingTermMsec, ["end_reward_time"] = NowMsec() + 2 * RankingTermMsec,
			["top_players"] = LeaguePlayers().Select(o => (object)RankingPlayer(o)).ToList(), ["near_players"] = Around(LeaguePlayers(), p).Select(o => (object)RankingPlayer(o)).ToList(),
			["reward_list"] = new[] { new Dictionary<string, object> { ["start_rank"] = 1, ["end_rank"] = 3, ["items"] = new[] { Item(new GameItem { Category = 1, Id = 0, Num = 100 }) } } },
			["pre_top_players"] = new List<object>(),
		}));
		// Guilds by guild point; the player's guild stands among the near ones, with those around it (the guild chain's and GvG's rankings: GameServer.GvG.cs).
		Game("game/GetGuildRanking.do", true, (form, p) => Int(form, "ranking_id") == GuildChainRankingId ? Ok(GuildChainRanking(p)) : Int(form, "ranking_id") == GvgRankingId ? Ok(GvgRanking(p)) : Ok(new()
		{
			["ranking_id"] = Int(form, "ranking_id"), ["start_time"] = NowMsec(), ["end_time"] = NowMsec() + RankingTermMsec,
			["start_reward_time"] = NowMsec() + RankingTermMsec, ["end_reward_time"] = NowMsec() + 2 * RankingTermMsec,
			["top_guilds"] = RankedGuilds().Select(g => (object)RankingGuild(g)).ToList(),
			["near_guilds"] = Around(RankedGuilds(), GuildOf(p)).Select(g => (object)RankingGuild(g)).ToList(),
			["reward_guilds"] = new List<object>(), ["pre_top_guilds"] = new List<object>(),
		}));
		// A message to the guild gains the member and the guild GuildChatPoint guild points (the client asks up to GUILD_POINT_CHAT_NUM times).
		Game("game/GuildGainPointByChat.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null) return Fail(NotGuildMember, "not in a guild");
			var self = guild.Members.First(m => m.Player == p);
			ArenaOf(p).GuildChatPoints++;
			self.GuildPoint += GuildChatPoint;
			self.TotalGuildPoint += GuildChatPoint;
			guild.GuildPoint += GuildChatPoint;
			guild.TotalGuildPoint += GuildChatPoint;
			return Ok();
		});

		// The chat server: the rooms, the group rooms (channels), the messages and their reports.
		Game("chat/ChatStart.do", true, (form, p) => Ok(new()
		{
			["room"] = new[] { "system", "wg", "all", "alliance" }.Select((cat, i) => (object)new Dictionary<string, object> { ["chan"] = i, ["cat"] = cat, ["name"] = cat, ["say"] = cat == "system" ? 0 : 1 }).ToList(),
			["black_list"] = new List<object>(),
		}));
		Game("chat/ChatGroupRoomList.do", true, (form, p) => Ok(new() { ["group_room_array"] = ChatGroupRooms.Keys.OrderBy(c => c).Select(c => (object)GroupRoom(c)).ToList() }));
		Game("chat/ChatGroupRoomCreate.do", true, (form, p) =>
		{
			int chan = Int(form, "chan");
			if (ChatGroupRooms.ContainsKey(chan))
				return Json(new Dictionary<string, object> { ["res_code"] = GroupAlreadyEntried, ["res_msg"] = "the group room stands already", ["server_time"] = Now(), ["group_room"] = GroupRoom(chan) });
			ChatGroupRooms[chan] = form.GetValueOrDefault("title", "");
			EnterRoom(p, chan);
			return Ok(new() { ["group_room"] = GroupRoom(chan) });
		});
		Game("chat/ChatGroupRoomJoin.do", true, (form, p) =>
		{
			int chan = Int(form, "chan");
			if (!ChatGroupRooms.ContainsKey(chan)) return Fail(DataNotExist, "no such group room");
			EnterRoom(p, chan);
			return Ok(new() { ["group_room"] = GroupRoom(chan) });
		});
		Game("chat/ChatSay.do", true, (form, p) =>
		{
			string cat = form.GetValueOrDefault("cat", "");
			string msg = form.GetValueOrDefault("msg", "");
			// A group room's message keeps its channel, a guild's message (alliance) its guild.
			int chan = cat == "wg" ? Int(form, "chan") : cat == "alliance" ? GuildOf(p)?.Id ?? 0 : 0;
			if (string.IsNullOrWhiteSpace(msg)) return Fail(IllegalArgument, "empty message");
			if (cat != "wg" && cat != "all" && cat != "alliance") return Fail(IllegalArgument, "no such room");
			if (cat == "wg" && !ArenaOf(p).ChatRooms.Contains(chan)) return Fail(IllegalArgument, "not in the group room");
			ChatMessages.Add(new ChatMessage { Uid = nextChatUid++, Cat = cat, Chan = chan, UserId = p.UserId, User = PlayerName(p), Msg = msg });
			return Ok();
		});
		Game("chat/ChatGetMessage.do", true, (form, p) =>
		{
			long last = Long(form, "last_uid");
			int chan = Int(form, "chan");
			return Ok(new()
			{
				["messages"] = ChatMessages.Where(m => m.Uid > last && (m.Cat != "wg" || m.Chan == chan) && (m.Cat != "alliance" || m.Chan == GuildOf(p)?.Id)).Select(m => (object)new Dictionary<string, object>
				{
					["uid"] = m.Uid, ["cat"] = m.Cat, ["world_id"] = 0, ["user_id"] = m.UserId, ["user"] = m.User, ["msg"] = m.Msg,
				}).ToList(),
			});
		});
		Game("chat/ChatUnfairReport.do", true, (form, p) =>
		{
			long uid = Long(form, "uniq_id");
			if (!ChatMessages.Any(m => m.Uid == uid)) return Fail(DataNotExist, "no such message");
			ChatReports.Add(uid);
			return Ok();
		});
	}

	/// <summary>The friends and requests that user_data brings along, and the friend summary.</summary>
	partial void AddArenaUserData(GamePlayer p, Dictionary<string, object> userData)
	{
		var state = ArenaOf(p);
		userData["friends"] = state.Friends.Select(f => PlayerById(f.Key)).Where(o => o != null).Select(o => (object)FriendProfile(p, o)).ToList();
		userData["friend"] = new Dictionary<string, object> { ["friend_num_max"] = FriendMax };
		var param = (Dictionary<string, object>)userData["param"];
		param["pvp_cost"] = state.PvPCost;
		param["pvp_cost_max"] = PvPCostMax;
		param["pvp_cost_max_time"] = state.PvPCostMaxTime;
		param["pvp_cost_recovery_sec"] = PvPCostRecoverySec;
		param["ga_cost"] = state.GACost;
		param["ga_cost_max"] = GACostMax;
		param["ga_cost_max_time"] = state.GACostMaxTime;
		param["ga_cost_recovery_sec"] = GACostRecoverySec;
		// The player's place in each ranking (by what it counts, RankingCountTypeDef): every ranking goes by league point here.
		userData["ranking"] = Enumerable.Range(0, 7).Select(id => (object)new Dictionary<string, object> { ["id"] = id, ["rank"] = LeagueRank(p), ["point"] = state.LeaguePoint }).ToList();
		// The PvP and grand arena log badges (GameDef.BADGE_PVP_LOG, BADGE_GA_LOG) while a defence log is unread.
		int badges = (state.PvPDefenceLogs.Any(l => Convert.ToInt32(l["is_new"]) == 1) ? 0x2 : 0) | (state.GADefenceLogs.Any(l => Convert.ToInt32(l["is_new"]) == 1) ? 0x40 : 0);
		// The mission button's badge (BADGE_ACHIEVEMENT, BADGE_DAILY_MISSION) while an achievement's or a daily mission's reward waits.
		badges |= (Enumerable.Range(1, AchievementQuests.Length).Any(id => (int)Achievement(p, id)["is_receivable"] == 1) ? 0x4 : 0)
			| (Enumerable.Range(1, 3).Any(id => (int)DailyMission(p, id)["is_completed"] == 1 && (int)DailyMission(p, id)["is_received"] == 0) ? 0x8 : 0);
		userData["new_badge_flags"] = Convert.ToInt32(userData.GetValueOrDefault("new_badge_flags", 0)) | badges;
		// The player's GvG defence decks, by location and index (GameServer.GvG.cs).
		var guild = GuildOf(p);
		userData["gvg_decks"] = guild == null ? new List<object>() : GvgOf(guild).Decks.Where(d => d.Player == p).Select(d => (object)new Dictionary<string, object> { ["location_id"] = d.LocationId, ["index"] = d.Index, ["deck"] = SortieShips(d) }).ToList();
		// Three decks of each type, with no ships until one is set.
		userData["decks"] = new[] { 3, 4 }.SelectMany(type => state.GADecks.GetValueOrDefault(type)
			?? Enumerable.Range(1, 3).Select(i => (object)new Dictionary<string, object> { ["type"] = type, ["index"] = i })).ToList();
	}

	void SetFriend(GamePlayer p, GamePlayer other, int mine, int theirs)
	{
		ArenaOf(p).Friends[other.UserId] = mine;
		ArenaOf(other).Friends[p.UserId] = theirs;
		ArenaOf(other).NewFriends.Add(p.UserId);
	}

	bool FriendsFull(GamePlayer p) => ArenaOf(p).Friends.Values.Count(s => s == FriendFriend) >= FriendMax;

	void DropFriend(GamePlayer p, GamePlayer other)
	{
		ArenaOf(p).Friends.Remove(other.UserId);
		ArenaOf(other).Friends.Remove(p.UserId);
		ArenaOf(p).NewFriends.Remove(other.UserId);
		ArenaOf(other).NewFriends.Remove(p.UserId);
	}

	Dictionary<string, object> FriendProfile(GamePlayer p, GamePlayer other)
	{
		var profile = Profile(other);
		profile["status"] = ArenaOf(p).Friends.GetValueOrDefault(other.UserId);
		profile["is_new"] = ArenaOf(p).NewFriends.Contains(other.UserId) ? 1 : 0;
		return profile;
	}

	static bool Reached(GamePlayer p, int id) => p.IntroTutorial >= 15 && p.ClearedQuests.Count >= AchievementQuests[id - 1];

	Dictionary<string, object> Achievement(GamePlayer p, int id)
	{
		int need = AchievementQuests[id - 1];
		bool received = ArenaOf(p).ReceivedAchievements.Contains(id);
		return new Dictionary<string, object>
		{
			["achievement_id"] = id, ["place_id"] = 0, ["val"] = Math.Min(need, p.ClearedQuests.Count), ["next_val"] = need,
			["progress"] = Math.Min(need, p.ClearedQuests.Count), ["progress_max"] = need,
			["is_receivable"] = !received && Reached(p, id) ? 1 : 0,
			["reward_list"] = new[] { Item(new GameItem { Category = 3, Id = 0, Num = 10 }) },
			["title_text"] = need == 0 ? "finish the intro" : "clear " + need + " quests", ["explain_text"] = "", ["gpgsid"] = "",
		};
	}

	Dictionary<string, object> DailyMission(GamePlayer p, int id) => new Dictionary<string, object>
	{
		["mission_id"] = id, ["place_id"] = 0, ["title_text"] = "clear " + id + " quests today", ["explain_text"] = "",
		["val"] = Math.Min(id, p.ClearedQuests.Count), ["max_val"] = id, ["is_completed"] = p.ClearedQuests.Count >= id ? 1 : 0,
		["is_received"] = ArenaOf(p).ReceivedDailyMissions.Contains(id) ? 1 : 0, ["reward_list"] = new[] { Item(new GameItem { Category = 1, Id = 0, Num = 100 }) },
	};

	List<GamePlayer> LeaguePlayers() => PlayersByAccount.Values.OrderByDescending(o => ArenaOf(o).LeaguePoint).ThenBy(o => o.UserId).ToList();

	int LeagueRank(GamePlayer p) => LeaguePlayers().IndexOf(p) + 1;

	/// <summary>The rows a ranking's near tab shows on either side of the player's own (a guess).</summary>
	public const int RankingNearRows = 5;

	/// <summary>A ranking's near rows: the one given (none when it is not ranked) with RankingNearRows on either side.</summary>
	static List<T> Around<T>(List<T> ranked, T self) where T : class
	{
		int index = self == null ? -1 : ranked.IndexOf(self);
		return index < 0 ? new List<T>() : ranked.Skip(Math.Max(0, index - RankingNearRows)).Take(2 * RankingNearRows + 1).ToList();
	}

	Dictionary<string, object> League(GamePlayer p, bool pvp = true) => new Dictionary<string, object>
	{
		["term_id"] = 1, ["league_id"] = 1, ["block_name"] = "A", ["rank"] = LeagueRank(p), ["point"] = ArenaOf(p).LeaguePoint, ["rankup_point"] = 0,
		["check_result"] = pvp && ArenaOf(p).LeagueResult != null ? 1 : 0, ["open_state"] = 1, ["capacity"] = PlayersByAccount.Count, ["rank_status"] = 0,
	};

	Dictionary<string, object> LeagueMenu(GamePlayer p, bool pvp = true) => new Dictionary<string, object> { ["open_state"] = 1, ["league"] = League(p, pvp), ["caption"] = "", ["rank_up_num"] = 1, ["rank_down_num"] = 1 };

	/// <summary>A player's row of a ranking, with the hero that leads its fleet.</summary>
	Dictionary<string, object> LeagueRankingPlayer(GamePlayer o) => new Dictionary<string, object>(LeaderHero(o))
	{
		["user_id"] = o.UserId, ["name"] = PlayerName(o), ["level"] = PlayerLevel(o), ["rank"] = LeagueRank(o), ["point"] = ArenaOf(o).LeaguePoint, ["rank_status"] = 0,
	};

	Dictionary<string, object> RankingPlayer(GamePlayer o)
	{
		var player = LeagueRankingPlayer(o);
		player["last_attack_time"] = 0;
		player["time"] = NowMsec();
		player["pvp"] = League(o);
		player["ga"] = League(o);
		return player;
	}

	List<GameGuild> RankedGuilds() => Guilds.Values.OrderByDescending(g => g.GuildPoint).ThenBy(g => g.Id).ToList();

	Dictionary<string, object> RankingGuild(GameGuild g) => new Dictionary<string, object>
	{
		["guild_id"] = g.Id, ["name"] = g.Name, ["level"] = 1, ["point"] = g.GuildPoint, ["time"] = NowMsec(), ["rank"] = RankedGuilds().IndexOf(g) + 1,
		["hero_id"] = 1, ["hero_rarity"] = 1, ["hero_level"] = 1, ["hero_awakening"] = 0,
	};

	Dictionary<string, object> GroupRoom(int chan) => new Dictionary<string, object>
	{
		["chan"] = chan, ["title"] = ChatGroupRooms[chan], ["user_num"] = Arena.Values.Count(s => s.ChatRooms.Contains(chan)), ["password"] = 0,
	};

	/// <summary>A player is in one group room at a time.</summary>
	void EnterRoom(GamePlayer p, int chan)
	{
		ArenaOf(p).ChatRooms.Clear();
		ArenaOf(p).ChatRooms.Add(chan);
	}
}
