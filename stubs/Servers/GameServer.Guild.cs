// Stand-in for the game server's guild routes (game/Guild*.do, game/PurchaseGuildShop*.do): the guilds
// are kept in memory beside the players; each route answers from them in the shape that the guild
// response classes read. Roles (roll_status): 1 leader, 2 sub-leader, 100 member. Approve status 1 takes
// a join request in at once, 2 leaves it to the leader. Guild shop prices are paid in the member's
// own guild points (point type 33) or in the guild's points (34).
namespace Servers;

public sealed partial class StandInServer
{
	public const int GuildLeader = 1;
	public const int GuildSubLeader = 2;
	public const int GuildMember = 100;
	public const int GuildMaxMembers = 30;
	public const int GuildCreateGold = 100;
	public const int GuildPresentPoint = 10;
	/// <summary>How many members a player may send a present to (sent_user_ids has this many slots, 0 for a free one).</summary>
	public const int GuildPresentSlots = 3;
	public const int MyGuildPoint = 33;
	public const int CommonGuildPoint = 34;
	public const int NotGuildMember = 2109;
	public const int GuildFull = 2002;
	public const int GuildAlreadyJoined = 2124;
	public const int GuildAlreadyLeft = 2125;

	public sealed class GameGuildMember
	{
		public GamePlayer Player;
		public int Roll = GuildMember;
		public long UserHeroId;
		public long UserShipId;
		public string Comment = "";
		public long GuildPoint;
		public long TotalGuildPoint;
		public readonly HashSet<int> PresentSentTo = new HashSet<int>();
	}

	public sealed class GameGuild
	{
		public int Id;
		public string Name = "";
		public int Attribute;
		public int LevelCondition;
		public int RookieCondition;
		public int ApproveStatus;
		public string Comment = "";
		public string DictateComment = "";
		public long CreateTime;
		public long GuildPoint;
		public long TotalGuildPoint;
		public readonly List<GameGuildMember> Members = new List<GameGuildMember>();
		public readonly List<GameGuildMember> Pending = new List<GameGuildMember>();
		public readonly List<(long time, string text)> Logs = new List<(long, string)>();
		public readonly List<Dictionary<string, object>> ActiveCommands = new List<Dictionary<string, object>>();
		public readonly Dictionary<int, Dictionary<string, object>> ShopItems = new Dictionary<int, Dictionary<string, object>>
		{
			[1] = new Dictionary<string, object> { ["lineup_id"] = 1, ["item"] = Item(new GameItem { Category = 1, Id = 1, Num = 1 }), ["point_type"] = MyGuildPoint, ["price"] = 10, ["buy_count"] = 0, ["stock_count"] = 3, ["priority"] = 1, ["tm_restock"] = 0L, ["term_start"] = 0L, ["term_end"] = 0L, ["is_feature"] = 0, ["invalid"] = 0, ["invalid_msg"] = "" },
			[2] = new Dictionary<string, object> { ["lineup_id"] = 2, ["item"] = Item(new GameItem { Category = 19, Id = 1, Num = 1 }), ["point_type"] = MyGuildPoint, ["price"] = 30, ["buy_count"] = 0, ["stock_count"] = 1, ["priority"] = 2, ["tm_restock"] = 0L, ["term_start"] = 0L, ["term_end"] = 0L, ["is_feature"] = 1, ["invalid"] = 0, ["invalid_msg"] = "" },
		};
		public readonly Dictionary<int, Dictionary<string, object>> ShopCommands = new Dictionary<int, Dictionary<string, object>>
		{
			[1] = new Dictionary<string, object> { ["command_id"] = 1, ["campaign_id"] = 101, ["affect_hour"] = 1.0, ["command_name"] = "gold up", ["command_detail"] = "more gold from quests", ["point_type"] = CommonGuildPoint, ["price"] = 20, ["buy_count"] = 0, ["stock_count"] = 2, ["priority"] = 1, ["tm_restock"] = 0L, ["term_start"] = 0L, ["term_end"] = 0L, ["is_feature"] = 0, ["group_id"] = 1 },
		};
	}

	public readonly Dictionary<int, GameGuild> Guilds = new Dictionary<int, GameGuild>();
	int nextGuildId = 1;

	public GameGuild GuildOf(GamePlayer p) => Guilds.Values.FirstOrDefault(g => g.Members.Any(m => m.Player == p));

	void AddGuildRoutes()
	{
		AddGvgRoutes();
		Game("game/GuildGetData.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			return Ok(new()
			{
				["guild_data"] = guild == null ? null : GuildData(guild, p),
				["guild_shop_items"] = guild == null ? new List<object>() : guild.ShopItems.Values.ToList<object>(),
				["guild_event"] = new List<object>(),
				["guild_chain_reward"] = guild == null ? null : Take(GvgOf(guild).ChainReward, p),
				["gvg_term_result"] = guild == null ? null : Take(GvgOf(guild).TermResult, p),
				["gvg_season_result"] = guild == null ? null : Take(GvgOf(guild).SeasonResult, p),
				["guild_gvg_phase"] = guild == null ? 0 : GvgPhase,
			});
		});
		Game("game/GuildSearch.do", true, (form, p) =>
		{
			string name = form.GetValueOrDefault("guild_name", "");
			var found = Guilds.Values.Where(g => g.Name.Contains(name)
				&& Matches(form, "attribute", g.Attribute) && Matches(form, "level_condition", g.LevelCondition)
				&& Matches(form, "rookie_condition", g.RookieCondition) && Matches(form, "approve_status", g.ApproveStatus));
			return Ok(new() { ["guild_data"] = found.Select(g => (object)SearchResult(g, g.Members.First(m => m.Roll == GuildLeader), g.Pending.Any(m => m.Player == p) ? 2 : 0)).ToList() });
		});
		Game("game/GuildCreate.do", true, (form, p) =>
		{
			string name = form.GetValueOrDefault("guild_name", "").Trim();
			if (name == "") return Fail(IllegalArgument, "the guild name is empty");
			if (GuildOf(p) != null) return Fail(IllegalArgument, "already in a guild");
			if (!PayResource(p, ref p.Gold, GuildCreateGold)) return Fail(LessItem, "not enough gold");
			var guild = new GameGuild { Id = nextGuildId++, Name = name, CreateTime = NowMsec() };
			SetProfile(guild, form);
			foreach (var other in Guilds.Values) other.Pending.RemoveAll(m => m.Player == p);
			guild.Members.Add(NewMember(p, form, GuildLeader));
			Guilds[guild.Id] = guild;
			Log(guild, PlayerName(p) + " founded the guild");
			return Ok();
		});
		Game("game/GuildJoinRequest.do", true, (form, p) =>
		{
			if (!Guilds.TryGetValue(Int(form, "guild_id"), out var guild)) return Fail(DataNotExist, "no such guild");
			if (GuildOf(p) != null) return Fail(GuildAlreadyJoined, "already in a guild");
			if (guild.Members.Count >= GuildMaxMembers) return Fail(GuildFull, "the guild is full");
			guild.Pending.RemoveAll(m => m.Player == p);
			var member = NewMember(p, form, GuildMember);
			if (guild.ApproveStatus == 1)
			{
				Join(guild, member);
				return Ok(new() { ["accept_flag"] = 1 });
			}
			guild.Pending.Add(member);
			return Ok(new() { ["accept_flag"] = 0 });
		});
		Game("game/GuildJoinRequestCancel.do", true, (form, p) =>
		{
			if (GuildOf(p) != null) return Fail(GuildAlreadyJoined, "already in a guild");
			if (!Guilds.TryGetValue(Int(form, "guild_id"), out var guild) || guild.Pending.RemoveAll(m => m.Player == p) == 0)
				return Fail(DataNotExist, "no such join request");
			return Ok();
		});
		Game("game/GuildGetSentJoinRequestList.do", true, (form, p) => Ok(new()
		{
			["guild_data"] = Guilds.Values.SelectMany(g => g.Pending.Where(m => m.Player == p).Select(m => (object)SearchResult(g, m, 2))).ToList(),
		}));
		Game("game/GuildGetJoinRequestList.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null) return Fail(NotGuildMember, "not in a guild");
			return Ok(new() { ["members"] = guild.Pending.Select(m => (object)MemberRow(guild, m)).ToList() });
		});
		foreach (bool accept in new[] { true, false })
			Game(accept ? "game/GuildJoinRequestAccept.do" : "game/GuildJoinRequestReject.do", true, (form, p) =>
			{
				var guild = GuildOf(p);
				var self = guild?.Members.First(m => m.Player == p);
				if (self == null || self.Roll == GuildMember) return Fail(NotGuildMember, "only the leader and sub-leaders answer join requests");
				var pending = guild.Pending.FirstOrDefault(m => m.Player.UserId == Int(form, "user_id"));
				if (pending == null) return Fail(DataNotExist, "no such join request");
				if (accept && guild.Members.Count >= GuildMaxMembers) return Fail(GuildFull, "the guild is full");
				guild.Pending.Remove(pending);
				if (accept)
				{
					if (GuildOf(pending.Player) != null) return Fail(IllegalArgument, "already in a guild");
					Join(guild, pending);
				}
				return Ok();
			});
		Game("game/GuildMemberRelease.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null || Int(form, "user_id") != p.UserId) return Fail(NotGuildMember, "not in this guild");
			var self = guild.Members.First(m => m.Player == p);
			guild.Members.Remove(self);
			GvgOf(guild).Decks.RemoveAll(d => d.Player == p);
			if (guild.Members.Count == 0) Guilds.Remove(guild.Id);
			else if (self.Roll == GuildLeader) guild.Members.OrderBy(m => m.Roll).First().Roll = GuildLeader;
			Log(guild, PlayerName(p) + " left the guild");
			return Ok();
		});
		Game("game/GuildMemberReleaseForce.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			var self = guild?.Members.First(m => m.Player == p);
			var target = guild?.Members.FirstOrDefault(m => m.Player.UserId == Int(form, "user_id"));
			if (self == null) return Fail(NotGuildMember, "not in this guild");
			if (target == null) return Fail(GuildAlreadyLeft, "the member has already left the guild");
			if (self.Roll == GuildMember || target == self || target.Roll < self.Roll) return Fail(IllegalArgument, "may not remove this member");
			guild.Members.Remove(target);
			GvgOf(guild).Decks.RemoveAll(d => d.Player == target.Player);
			Log(guild, PlayerName(target.Player) + " was removed from the guild");
			return Ok();
		});
		Game("game/GuildExecutiveAppoint.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			var self = guild?.Members.First(m => m.Player == p);
			var target = guild?.Members.FirstOrDefault(m => m.Player.UserId == Int(form, "user_id"));
			int roll = Int(form, "roll_status");
			if (self == null) return Fail(NotGuildMember, "not in this guild");
			if (target == null) return Fail(GuildAlreadyLeft, "the member has already left the guild");
			if (self.Roll == GuildMember || target == self || target.Roll == GuildLeader || (roll == GuildLeader && self.Roll != GuildLeader) || (roll != GuildLeader && roll != GuildSubLeader && roll != GuildMember))
				return Fail(IllegalArgument, "only the leader hands on the lead; sub-leaders appoint sub-leaders and members");
			if (roll == GuildLeader) self.Roll = GuildMember;
			target.Roll = roll;
			return Ok();
		});
		Game("game/GuildUpdateProfile.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null || guild.Id != Int(form, "guild_id")) return Fail(NotGuildMember, "not in this guild");
			if (guild.Members.First(m => m.Player == p).Roll == GuildMember) return Fail(IllegalArgument, "only the leader and sub-leaders edit the profile");
			if (form.GetValueOrDefault("guild_name", "") != "") guild.Name = form["guild_name"];
			SetProfile(guild, form);
			return Ok();
		});
		Game("game/GuildUpdateDictateComment.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null || guild.Id != Int(form, "guild_id")) return Fail(NotGuildMember, "not in this guild");
			if (guild.Members.First(m => m.Player == p).Roll == GuildMember) return Fail(IllegalArgument, "only the leader and sub-leaders write the notice");
			guild.DictateComment = form.GetValueOrDefault("dictate_comment", "");
			return Ok();
		});
		Game("game/GuildUpdateMemberProfile.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null || guild.Id != Int(form, "guild_id")) return Fail(NotGuildMember, "not in this guild");
			var self = guild.Members.First(m => m.Player == p);
			var hero = p.Heroes.FirstOrDefault(h => (long)h["user_hero_id"] == Long(form, "user_hero_id"));
			var ship = p.Ships.FirstOrDefault(s => (long)s["key"] == Long(form, "user_ship_id"));
			if (hero == null || ship == null) return Fail(DataNotExist, "no such hero or ship");
			self.UserHeroId = Long(form, "user_hero_id");
			self.UserShipId = Long(form, "user_ship_id");
			self.Comment = form.GetValueOrDefault("comment", "");
			return Ok(new() { ["hero_power"] = HeroPower(hero), ["ship_power"] = ShipPower(ship) });
		});
		Game("game/GuildSendPresent.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			var self = guild?.Members.First(m => m.Player == p);
			var target = guild?.Members.FirstOrDefault(m => m.Player.UserId == Int(form, "user_id"));
			if (self == null || target == null || target == self) return Fail(NotGuildMember, "not a member of the guild");
			if (self.PresentSentTo.Count >= GuildPresentSlots || !self.PresentSentTo.Add(target.Player.UserId)) return Fail(IllegalArgument, "the present was sent already");
			self.GuildPoint += GuildPresentPoint;
			self.TotalGuildPoint += GuildPresentPoint;
			guild.GuildPoint += GuildPresentPoint;
			guild.TotalGuildPoint += GuildPresentPoint;
			return Ok();
		});
		Game("game/GuildGetActiveLog.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null || guild.Id != Int(form, "guild_id")) return Fail(NotGuildMember, "not in this guild");
			return Ok(new() { ["logs"] = guild.Logs.AsEnumerable().Reverse().Select(l => (object)new Dictionary<string, object> { ["is_common"] = 0, ["action_time"] = l.time, ["action_text"] = l.text }).ToList() });
		});
		Game("game/GuildGetCommandShopLineup.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null) return Fail(NotGuildMember, "not in a guild");
			guild.ActiveCommands.RemoveAll(c => (long)c["expire_time"] <= NowMsec());
			return Ok(new() { ["lineup"] = guild.ShopCommands.Values.ToList<object>(), ["active_commands"] = guild.ActiveCommands });
		});
		Game("game/PurchaseGuildShopItem.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null) return Fail(NotGuildMember, "not in a guild");
			if (!guild.ShopItems.TryGetValue(Int(form, "lineup_id"), out var line)) return Fail(DataNotExist, "no such item");
			if ((int)line["stock_count"] > 0 && (int)line["buy_count"] >= (int)line["stock_count"]) return Fail(LessItem, "sold out");
			if (!PayGuildPoint(guild, p, (int)line["point_type"], (int)line["price"])) return Fail(LessItem, "not enough guild points");
			var item = (Dictionary<string, object>)line["item"];
			p.AddItem((int)item["category"], (int)item["id"], (int)item["num"]);
			line["buy_count"] = (int)line["buy_count"] + 1;
			return Ok(new() { ["result"] = line });
		});
		Game("game/PurchaseGuildShopCommand.do", true, (form, p) =>
		{
			var guild = GuildOf(p);
			if (guild == null) return Fail(NotGuildMember, "not in a guild");
			if (!guild.ShopCommands.TryGetValue(Int(form, "command_id"), out var command)) return Fail(DataNotExist, "no such command");
			guild.ActiveCommands.RemoveAll(c => (long)c["expire_time"] <= NowMsec());
			if (((int)command["stock_count"] > 0 && (int)command["buy_count"] >= (int)command["stock_count"]) || guild.ActiveCommands.Any(c => (int)c["command_id"] == (int)command["command_id"])) return Fail(LessItem, "the command cannot be bought now");
			if (!PayGuildPoint(guild, p, (int)command["point_type"], (int)command["price"])) return Fail(LessItem, "not enough guild points");
			command["buy_count"] = (int)command["buy_count"] + 1;
			long end = NowMsec() + (long)((double)command["affect_hour"] * 3600 * 1000);
			guild.ActiveCommands.Add(new Dictionary<string, object> { ["campaign_id"] = command["campaign_id"], ["command_id"] = command["command_id"], ["expire_time"] = end });
			Log(guild, PlayerName(p) + " started " + command["command_name"]);
			var campaign = new Dictionary<string, object> { ["campaign_id"] = command["campaign_id"], ["start"] = NowMsec(), ["end"] = end, ["is_guild_cmd"] = 1, ["is_display"] = 1, ["text"] = command["command_name"], ["type"] = 0, ["param1"] = 0, ["param2"] = 0, ["param3"] = 0, ["param4"] = 0, ["param5"] = 0 };
			// the command's campaign runs for every member, sent with their user data
			foreach (var m in guild.Members) m.Player.Campaigns.Add(campaign);
			return Ok(new()
			{
				["result"] = command,
				["active_commands"] = guild.ActiveCommands,
				["occur_campaign"] = campaign,
			});
		});
	}

	/// <summary>The player's own guild member row, as GetUserData sends it (guild_id 0 when in no guild).</summary>
	Dictionary<string, object> UserGuildRow(GamePlayer p)
	{
		var guild = GuildOf(p);
		if (guild == null) return new Dictionary<string, object> { ["guild_id"] = 0, ["user_id"] = p.UserId, ["user_name"] = PlayerName(p) };
		return MemberRow(guild, guild.Members.First(m => m.Player == p));
	}

	/// <summary>A result that is sent once to each member: hands it out and forgets it.</summary>
	static Dictionary<string, object> Take(Dictionary<GamePlayer, Dictionary<string, object>> results, GamePlayer p) => results.Remove(p, out var taken) ? taken : null;

	static bool Matches(Dictionary<string, string> form, string key, int value) => Int(form, key) <= 0 || Int(form, key) == value;

	static void SetProfile(GameGuild guild, Dictionary<string, string> form)
	{
		if (Int(form, "attribute", -1) != -1) guild.Attribute = Int(form, "attribute");
		if (Int(form, "level_condition", -1) != -1) guild.LevelCondition = Int(form, "level_condition");
		if (Int(form, "rookie_condition", -1) != -1) guild.RookieCondition = Int(form, "rookie_condition");
		if (Int(form, "approve_status", -1) != -1) guild.ApproveStatus = Int(form, "approve_status");
		if (form.GetValueOrDefault("comment", "") != "") guild.Comment = form["comment"];
	}

	static GameGuildMember NewMember(GamePlayer p, Dictionary<string, string> form, int roll) => new GameGuildMember
	{
		Player = p, Roll = roll, UserHeroId = Long(form, "user_hero_id"), UserShipId = Long(form, "user_ship_id"), Comment = roll == GuildLeader ? "" : form.GetValueOrDefault("comment", ""),
	};

	void Join(GameGuild guild, GameGuildMember member)
	{
		foreach (var other in Guilds.Values) other.Pending.RemoveAll(m => m.Player == member.Player);
		guild.Members.Add(member);
		Log(guild, PlayerName(member.Player) + " joined the guild");
	}

	static void Log(GameGuild guild, string text) => guild.Logs.Add((NowMsec(), text));

	static bool PayGuildPoint(GameGuild guild, GamePlayer p, int pointType, int price)
	{
		var self = guild.Members.First(m => m.Player == p);
		if (pointType == CommonGuildPoint)
		{
			if (guild.GuildPoint < price) return false;
			guild.GuildPoint -= price;
			return true;
		}
		if (self.GuildPoint < price) return false;
		self.GuildPoint -= price;
		return true;
	}

	static int HeroPower(Dictionary<string, object> hero) => (int)hero["level"] * 10 * (int)hero["rarity"];

	static int ShipPower(Dictionary<string, object> ship) => (int)ship["level"] * 20;

	Dictionary<string, object> GuildData(GameGuild guild, GamePlayer viewer)
	{
		var self = guild.Members.First(m => m.Player == viewer);
		var sent = self.PresentSentTo;
		return new Dictionary<string, object>
		{
			["guild_id"] = guild.Id,
			["guild_header"] = Header(guild),
			["guild_profile"] = GuildProfile(guild),
			["guild_member"] = guild.Members.Select(m => (object)MemberRow(guild, m)).ToList(),
			["guild_status"] = 0,
			["event_list"] = new List<object>(),
			["sent_user_ids"] = sent.Concat(Enumerable.Repeat(0, GuildPresentSlots - sent.Count)).ToList(),
			// The viewer's own hero and ship shown for the guild (GuildUI_Top reads the hero from the viewer's heroes).
			["uniq_hero_id"] = self.UserHeroId,
			["uniq_ship_id"] = self.UserShipId,
		};
	}

	Dictionary<string, object> SearchResult(GameGuild guild, GameGuildMember member, int status) => new Dictionary<string, object>
	{
		["guild_id"] = guild.Id, ["guild_header"] = Header(guild), ["guild_profile"] = GuildProfile(guild), ["guild_member"] = MemberRow(guild, member), ["guild_status"] = status,
	};

	Dictionary<string, object> Header(GameGuild guild) => new Dictionary<string, object>
	{
		["create_time"] = guild.CreateTime, ["total_guild_point"] = guild.TotalGuildPoint, ["term_guild_point"] = guild.TotalGuildPoint, ["guild_point"] = guild.GuildPoint,
		["member_num"] = guild.Members.Count, ["max_member_num"] = GuildMaxMembers, ["guild_level"] = 1, ["last_access_time"] = NowMsec(), ["guild_chain_point"] = GvgOf(guild).ChainPoint,
	};

	static Dictionary<string, object> GuildProfile(GameGuild guild) => new Dictionary<string, object>
	{
		["guild_name"] = guild.Name, ["leader_user_id"] = guild.Members.First(m => m.Roll == GuildLeader).Player.UserId, ["attribute"] = guild.Attribute,
		["level_condition"] = guild.LevelCondition, ["rookie_condition"] = guild.RookieCondition, ["approve_status"] = guild.ApproveStatus,
		["comment"] = guild.Comment, ["dictate_comment"] = guild.DictateComment,
	};

	Dictionary<string, object> MemberRow(GameGuild guild, GameGuildMember m)
	{
		var p = m.Player;
		var hero = p.Heroes.FirstOrDefault(h => (long)h["user_hero_id"] == m.UserHeroId) ?? p.Heroes.First();
		var ship = p.Ships.FirstOrDefault(s => (long)s["key"] == m.UserShipId) ?? p.Ships.First();
		return new Dictionary<string, object>
		{
			["guild_id"] = guild.Members.Contains(m) ? guild.Id : 0, ["user_id"] = p.UserId, ["hero_id"] = hero["hero_id"], ["ship_id"] = ship["ship_id"], ["user_name"] = PlayerName(p),
			["user_level"] = PlayerLevel(p), ["hero_level"] = hero["level"], ["hero_rarity"] = hero["rarity"], ["hero_awakening_type"] = RowInt(hero, "awakening_type"), ["hero_job_level"] = hero["job_level"],
			["ship_level"] = ship["level"], ["total_guild_point"] = m.TotalGuildPoint, ["term_guild_point"] = m.TotalGuildPoint, ["guild_point"] = m.GuildPoint,
			["decoration_point"] = 0, ["peridot_point"] = 0, ["travel_point"] = 0, ["decoration_rank"] = 0, ["peridot_rank"] = 0, ["travel_rank"] = 0,
			["comment"] = m.Comment, ["present_status"] = 0, ["todays_chat_gain_num"] = ArenaOf(p).GuildChatPoints, ["roll_status"] = m.Roll, ["last_access_time"] = NowMsec(),
			["hero_power"] = HeroPower(hero), ["ship_power"] = ShipPower(ship), ["guild_chain_point"] = GvgOf(guild).MemberChainPoint.GetValueOrDefault(p.UserId), ["gvg_stamina"] = 0, ["gvg_stamina_max"] = 0, ["gvg_defense_deck_count"] = 0,
			["pvp"] = League(p), ["ga"] = League(p),
		};
	}
}
