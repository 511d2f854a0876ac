// Stand-in for the game server: the plain stand-in of a game's server. It answers every path that the
// request classes build under the game's base URL (game/*.do, common/, dbg/, iap/, the stores and the
// chat server's *.do) from a small in-memory player state, in the JSON shape that each response class
// and ServerResponseParseHelper read: res_code 0 and the reply's fields, or an error code (ResCode) with
// its res_msg. A login opens a session (the JSESSIONID cookie) that the later calls carry.
using System.Globalization;
using System.Text.Json.Nodes;

namespace Servers;

public sealed partial class StandInServer
{
	/// <summary>The path of the game's base URL (NetworkContext.rootURL / commonURL).</summary>
	public const string GamePath = "/socialsv/";

	// ResCode values the stand-in answers with.
	public const int DataNotExist = 1004;
	public const int ForceRelogin = 1015;
	public const int LessCp = 10100;
	public const int LessGold = 10101;
	public const int LessItem = 1009;
	public const int IllegalArgument = 10000;

	public sealed class GameItem
	{
		public int Category;
		public int Id;
		public int Num;
	}

	public sealed class GamePresent
	{
		public long Id;
		public string Title;
		public GameItem Reward;
		/// <summary>Seen in the present box (sent back through OpenPresent.do): no longer new.</summary>
		public bool Read;
	}

	public sealed partial class GamePlayer
	{
		public int UserId;
		public string Account;
		public string Name;
		public string Uuid;
		public int IntroTutorial;
		public long IngameTutorial;
		public int TutorialPhase;
		/// <summary>The story drama to show at the next login (none when empty); shown once.</summary>
		public string LoginDrama;
		public int KiyakuConsent;
		public string TransferPassword;
		public int CpFree = 300;
		public int CpBuy;
		/// <summary>The raid keys held (item 90), as bought with gems.</summary>
		public int RaidKeys => ItemNum(90, 0);
		public long Gold = 5000;
		public long Food = 5000;
		public int LoginBonusDay;
		/// <summary>The day (UTC) the login bonus was last received: one a day.</summary>
		public DateTime LoginBonusDate;
		public bool LoginBonusShown => LoginBonusDate == DateTime.UtcNow.Date;
		public readonly List<GameItem> Items = new List<GameItem>();
		public readonly List<GamePresent> Presents = new List<GamePresent>();
		public readonly List<Dictionary<string, object>> Heroes = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> Ships = new List<Dictionary<string, object>>();
		public readonly List<int> AcceptedQuests = new List<int>();
		public readonly HashSet<int> ClearedQuests = new HashSet<int>();
		public readonly HashSet<int> ReceivedMissions = new HashSet<int>();
		public readonly HashSet<int> PreDownloadBonus = new HashSet<int>();
		public readonly Dictionary<string, string> Options = new Dictionary<string, string>();
		public readonly Dictionary<string, string> Formation = new Dictionary<string, string>();
		/// <summary>The PvP defence set in the defence sortie window: each ship's sortie index and hero (0: none).</summary>
		public readonly Dictionary<long, (int sortie, long hero)> Defence = new Dictionary<long, (int, long)>();
		public readonly HomePort Home = new HomePort();
		/// <summary>The campaigns running for this player, in the shape of SvCampaignData (times in msec).</summary>
		public readonly List<Dictionary<string, object>> Campaigns = new List<Dictionary<string, object>>();
		/// <summary>The guild chain battles left to start this term (GUILD_CHAIN_STAMINA_MAX a term).</summary>
		public int GuildChainStamina = GuildChainStaminaMax;

		public int Cp => CpFree + CpBuy;

		public int ItemNum(int category, int id) => Items.Where(i => i.Category == category && i.Id == id).Sum(i => i.Num);

		public void AddItem(int category, int id, int num)
		{
			var item = Items.FirstOrDefault(i => i.Category == category && i.Id == id);
			if (item == null) Items.Add(item = new GameItem { Category = category, Id = id });
			item.Num += num;
		}
	}

	/// <summary>What one pull of the gacha costs in CP, and how many heroes the gacha holds.</summary>
	public const int GachaCost = 50;
	public const int GachaHeroes = 10;

	public readonly Dictionary<string, GamePlayer> Sessions = new Dictionary<string, GamePlayer>();
	public readonly Dictionary<string, GamePlayer> PlayersByAccount = new Dictionary<string, GamePlayer>();
	int nextUserId = 1001;
	long nextUniqueId = 1;

	/// <summary>The player whose data the reply being made brings along (user_data).</summary>
	GamePlayer replyPlayer;

	const string CookieField = "Cookie:";
	const string SetCookieField = "Set-Cookie:";
	const string SessionCookie = "JSESSIONID";

	partial void AddGameRoutes()
	{
		Game("common/GetUrl.do", false, (form, p) => Ok(new()
		{
			["functions"] = Functions(),
			["asset_bundle_url"] = BaseUrl + "/assets/",
			["base_data_url"] = BaseUrl + "/basedata/",
			["notice_url"] = BaseUrl + "/notice/",
			["help_url"] = BaseUrl + "/help/",
			["chat_url"] = BaseUrl + GamePath + "chat/",
			["banner_web_url"] = BaseUrl + "/banner/",
			["banner_asset_url"] = BaseUrl + "/banner/assets/",
			["tokushou_url"] = BaseUrl + "/tokushou/",
			["kiyaku_url"] = BaseUrl + "/kiyaku/",
			["picture_book_url"] = BaseUrl + "/picturebook/",
			["invite_url"] = BaseUrl + "/invite/",
			["contact_url"] = BaseUrl + "/contact/",
			["update_url"] = BaseUrl + "/update/",
			["credit_url"] = BaseUrl + "/credit/",
		}));

		// Accounts and login: a login answers the player's state and opens the session.
		Game("game/RegistAccount.do", false, (form, p) => Register(form));
		Game("dbg/DbgRegistAccount.do", false, (form, p) => Register(form));
		Game("game/OpenidLogin.do", false, (form, p) =>
		{
			if (!Has(form, "openid")) return Fail(IllegalArgument, "openid is empty");
			string account = "O" + form.GetValueOrDefault("third_platform", "") + ":" + form["openid"];
			if (!PlayersByAccount.ContainsKey(account)) NewPlayer(account, form.GetValueOrDefault("uuid", ""));
			return Ok(new() { ["account_id"] = account });
		});
		Game("game/LoginGameAccount.do", false, (form, p) => Login(form, form.GetValueOrDefault("game_account", "")));
		Game("game/Login.do", false, (form, p) => Login(form, form.GetValueOrDefault("account_id", "")));
		Game("game/ConcentToKiyaku.do", true, (form, p) => { p.KiyakuConsent = 1; return Ok(); });
		Game("game/OpenIdBind.do", true, (form, p) => Ok(new()
		{
			["ret"] = 0,
			["openIdData"] = new[] { new Dictionary<string, object> { ["openid"] = form.GetValueOrDefault("openid", ""), ["third_platform"] = form.GetValueOrDefault("third_platform", ""), ["account_id"] = p.Account } },
		}));
		// Account transfer: the password (hash) registered on the old device takes the account over
		// on another device once.
		Game("common/AccountTransferPasswordRegist.do", true, (form, p) => { p.TransferPassword = form.GetValueOrDefault("password", ""); return Ok(); });
		Game("common/AccountTransfer.do", false, (form, p) =>
		{
			if (!PlayersByAccount.TryGetValue(form.GetValueOrDefault("account_id", ""), out var owner)
				|| string.IsNullOrEmpty(owner.TransferPassword) || owner.TransferPassword != form.GetValueOrDefault("password", ""))
				return Fail(DataNotExist, "wrong account id or transfer password");
			owner.Uuid = form.GetValueOrDefault("uuid", "");
			owner.TransferPassword = null;
			// From now on this device logs in to the owner's account at the account server too.
			var device = System.Text.Json.JsonDocument.Parse(form.GetValueOrDefault("deviceInfo", "{}")).RootElement;
			var ownerAccount = accountsByUser.Values.FirstOrDefault(a => a.GameAccount == owner.Account);
			if (ownerAccount != null && device.TryGetProperty("deviceId", out var deviceId)) accountsByDevice[deviceId.GetString()] = ownerAccount;
			return Ok();
		});

		// The player's own data.
		Game("game/GetUserData.do", true, (form, p) => Ok(new()
		{
			["user_guild_data"] = UserGuildRow(p),
			["user_id"] = p.UserId,
			["friend_code"] = 100000 + p.UserId,
			["functions"] = Functions(),
		}));
		Game("game/GetUserDataOthers.do", true, (form, p) =>
		{
			var other = PlayersByAccount.Values.FirstOrDefault(o => o.UserId == Int(form, "user_id"));
			if (other == null) return Fail(DataNotExist, "no such user");
			replyPlayer = other;
			return Ok(new() { ["user_id"] = other.UserId, ["guild_id"] = 0, ["guild_name"] = "" });
		});
		Game("game/GetProfile.do", true, (form, p) =>
		{
			var other = PlayersByAccount.Values.FirstOrDefault(o => o.UserId == Int(form, "user_id"));
			if (other == null) return Fail(DataNotExist, "no such user");
			return Ok(new() { ["user"] = Profile(other) });
		});
		Game("game/GetUserItem.do", true, (form, p) => Ok(new() { ["items"] = p.Items.Where(i => i.Num > 0).Select(Item).ToList() }));
		Game("dbg/GetUserItem.do", true, (form, p) => Ok(new() { ["items"] = p.Items.Where(i => i.Num > 0).Select(Item).ToList() }));
		Game("dbg/DbgUserData.do", true, (form, p) => Ok());
		Game("dbg/DbgUserHero.do", true, (form, p) =>
		{
			p.Heroes.Add(Hero(p, Int(form, "hero_id"), Int(form, "level", 1), Int(form, "rarity", 1)));
			return Ok();
		});
		Game("dbg/DbgUserIngameTutorial.do", true, (form, p) => { p.IngameTutorial = form.GetValueOrDefault("clearall") == "1" ? -1 : 0; return Ok(); });
		Game("dbg/DbgCpShopExec.do", true, (form, p) => Ok());
		Game("game/GetUserOptions.do", true, (form, p) => Ok(new() { ["option"] = p.Options.ToDictionary(o => o.Key, o => (object)o.Value) }));
		Game("game/SetUserOptions.do", true, (form, p) =>
		{
			foreach (string key in new[] { "push_stamina", "push_pvp_cost" })
				if (form.ContainsKey(key)) p.Options[key] = form[key];
			return Ok();
		});
		// The tutorials' notices are sent without waiting and the game takes a reply's player data in whenever
		// it comes (the intro shows sample data): their replies bring none.
		Game("game/NotifyTutorialPhase.do", true, (form, p) => { p.TutorialPhase = Int(form, "phase"); p.IntroTutorial = p.TutorialPhase; replyPlayer = null; return Ok(); });
		Game("game/NotifyIngameTutorial.do", true, (form, p) => { p.IngameTutorial |= 1L << Math.Clamp(Int(form, "ingame_id"), 0, 62); replyPlayer = null; return Ok(); });
		Game("game/GetLoginDrama.do", true, (form, p) =>
		{
			string name = p.LoginDrama ?? "";
			p.LoginDrama = null;
			return Ok(new() { ["drama_name"] = name });
		});
		// The boot asks for it without waiting (as for the CP product list): no player data.
		Game("game/GetGoVipData.do", true, (form, p) => { replyPlayer = null; return Ok(new() { ["vipLevel"] = p.CpBuy / 1000, ["totalPrice"] = p.CpBuy }); });
		Game("game/GetTagGaugeInfo.do", true, (form, p) => Ok(new() { ["tag_progress"] = new Dictionary<string, object> { ["progress"] = p.ClearedQuests.Count / (double)QuestRows().Count(), ["phase"] = 0, ["is_phase_changed"] = 0, ["change_drama_name"] = "" } }));

		// Presents: listed, marked read once seen (opened), received into the items, deleted.
		Game("game/GetUserPresent.do", true, (form, p) => Ok(new() { ["presents"] = p.Presents.Select(Present).ToList() }));
		Game("game/OpenPresent.do", true, (form, p) =>
		{
			// The window sends the ids it has shown since the game started, some maybe received or deleted since.
			var ids = Longs(form, "user_present_id");
			foreach (var present in p.Presents.Where(x => ids.Contains(x.Id)))
				present.Read = true;
			return Ok();
		});
		Game("game/DeletePresent.do", true, (form, p) =>
		{
			// id 0 (the window's delete-all) deletes the messages, which hold nothing to receive.
			var ids = Longs(form, "user_present_id");
			return p.Presents.RemoveAll(x => ids.Contains(x.Id) || (ids.Contains(0) && x.Reward == null)) == 0 ? Fail(DataNotExist, "no such present") : Ok();
		});
		Game("game/ReceiveItemInbox.do", true, (form, p) => Ok());
		Game("game/GetUserPreDownloadBonus.do", true, (form, p) => Ok(new() { ["preIds"] = p.PreDownloadBonus.ToList() }));
		Game("game/PreDownloadBonus.do", true, (form, p) =>
		{
			int id = Int(form, "preId");
			if (!p.PreDownloadBonus.Add(id)) return Ok(new() { ["result"] = 1, ["preIds"] = p.PreDownloadBonus.ToList() });
			p.Presents.Add(NewPresent("pre-download bonus", 1, 1, 1));
			return Ok(new() { ["result"] = 0, ["preIds"] = p.PreDownloadBonus.ToList() });
		});

		// Login bonus: one day a session; the day's reward goes into the presents.
		Game("game/GetLoginBonus.do", true, (form, p) => LoginBonus(p, true));
		Game("game/ShowLoginBonus.do", true, (form, p) => LoginBonus(p, false));
		Game("game/GetLoginBonusSpecial.do", true, (form, p) => EventLoginBonus(p));
		Game("game/ShowLoginBonusSpecial.do", true, (form, p) => Ok(new() { ["bonus"] = p.EventLoginBonusShown == null ? new List<object>() : new List<object> { p.EventLoginBonusShown } }));

		// Weekly missions: one a cleared quest; received once.
		Game("game/GetUserWeeklyMission.do", true, (form, p) => Ok(new() { ["missions"] = Missions(p) }));
		Game("game/ReceiveUserWeeklyMissionItem.do", true, (form, p) =>
		{
			int id = Int(form, "mission_id");
			if (id < 1 || id > 3) return Fail(DataNotExist, "no such mission");
			if (p.ClearedQuests.Count < id * 1) return Fail(IllegalArgument, "mission not completed");
			if (!p.ReceivedMissions.Add(id)) return Fail(IllegalArgument, "already received");
			p.CpFree += 10;
			return Ok();
		});

		// Quests: accepted, then listed by the battles' ends.
		Game("game/AcceptUserQuest.do", true, (form, p) =>
		{
			int quest = Int(form, "quest_id");
			if (QuestRow(quest) == null) return Fail(DataNotExist, "no such quest");
			if (!p.AcceptedQuests.Contains(quest)) p.AcceptedQuests.Add(quest);
			return Ok();
		});
		Game("game/EndQuestBattle.do", true, (form, p) => EndBattle(form, p, true));
		Game("game/EndExpeditionBattle.do", true, (form, p) => EndBattle(form, p, false));
		Game("game/ContinuousOpenTreasureBox.do", true, (form, p) =>
		{
			int keys = p.ItemNum(90, 0);
			if (keys == 0) return Fail(LessItem, "no raid key");
			p.AddItem(90, 0, -keys);
			p.Gold += 100 * keys;
			return Ok(new() { ["result"] = QuestResult(100 * keys, 0, 0), ["openCount"] = keys });
		});
		Game("game/BuyQuestRaidKey.do", true, (form, p) =>
		{
			int num = Math.Max(1, Int(form, "buy_raid_key_num"));
			if (!PayCp(p, 10 * num)) return Fail(LessCp, "not enough CP");
			p.AddItem(90, 0, num);
			return Ok(new() { ["user_cp"] = Cp(p), ["user_items"] = p.Items.Select(Item).ToList() });
		});
		Game("game/GetBattleHelperList.do", true, (form, p) => Ok(new() { ["helper_list"] = PlayersByAccount.Values.Where(o => o != p).Take(10).Select(Profile).ToList() }));

		// Gacha: listed, pulled for a gacha ticket or CP into the heroes; the box and free gachas draw their prizes (ShopServer.cs).
		Game("game/Gacha.do", true, (form, p) => Ok(new() { ["packs"] = GachaPacks(p), ["cp_num"] = p.Cp, ["ticket_num"] = p.ItemNum(GachaTicket, 1), ["lineup_explanation"] = "", ["daily_count"] = 0, ["gachaFreePremiumTs"] = NoFreePremiumDraw }));
		Game("game/GachaExec.do", true, (form, p) =>
		{
			if (Int(form, "gacha_id") == BoxGachaId) return DrawBox(p);
			if (Int(form, "gacha_id") == FreeGachaId) return DrawFree(p);
			if (Int(form, "gacha_id") != 1) return Fail(DataNotExist, "no such gacha");
			int count = Math.Max(1, Int(form, "c", 1));
			bool ticket = p.ItemNum(GachaTicket, 1) >= count;
			if (ticket) p.AddItem(GachaTicket, 1, -count);
			else if (!PayCp(p, GachaCost * count)) return Fail(LessCp, "not enough CP");
			var heroes = new List<object>();
			for (int i = 0; i < count; i++)
			{
				var hero = Hero(p, 1 + (int)(nextUniqueId % GachaHeroes), 1, 1);
				p.Heroes.Add(hero);
				heroes.Add(hero);
			}
			return Ok(DrawReply(p, ticket ? new GameItem { Category = GachaTicket, Id = 1, Num = p.ItemNum(GachaTicket, 1) } : new GameItem { Category = 1, Id = 0, Num = GachaCost * count }, new List<object>(), heroes));
		});
		Game("game/GachaTutorial.do", true, (form, p) =>
		{
			var hero = Hero(p, 1, 1, 3);
			p.Heroes.Add(hero);
			return Ok(new() { ["heroes"] = new[] { hero } });
		});
		Game("game/GachaBoxResetPreparation.do", true, (form, p) => Ok(new() { ["before_box_gacha"] = Box(p.BoxDrawn), ["before"] = BoxLineup(p.BoxDrawn), ["after_box_gacha"] = Box(0), ["after"] = BoxLineup(0), ["message"] = "the box is filled again", ["webview_url"] = "" }));
		Game("game/GachaBoxReset.do", true, (form, p) => { p.BoxDrawn = 0; return Ok(new() { ["pack"] = BoxPack(p) }); });

		// Ships, heroes and formations.
		Game("game/SetUserFormation.do", true, (form, p) => { if (Int(form, "is_defense") == 0) Sortie(form, p); else Defend(form, p); return Formation(form, p); });
		Game("game/SetDefenseFormation.do", true, (form, p) => Formation(form, p));
		Game("game/MoveUserShip.do", true, (form, p) => Ok());
		Game("game/MoveUserShipObj.do", true, (form, p) => Ok());
		Game("game/NotifyShipDisplay.do", true, (form, p) => Ok());
		Game("game/UpgradeUserShip.do", true, (form, p) =>
		{
			long id = Long(form, "user_ship_id");
			var ship = p.Ships.FirstOrDefault(s => (long)s["key"] == id);
			if (ship == null) return Fail(DataNotExist, "no such ship");
			// The next level's row in shipList asks its gold and its blueprints (category 17, the ship's id); a ship with no row there asks nothing.
			int shipId = Convert.ToInt32(ship["ship_id"]), level = (int)ship["level"] + 1;
			int gold = ShipLevelValue(shipId, level, "gold"), drawings = ShipLevelValue(shipId, level, "req_drawings");
			if (p.Gold < gold) return Fail(LessGold, "not enough gold");
			if (p.ItemNum(17, shipId) < drawings) return Fail(LessItem, "not enough blueprints");
			p.Gold -= gold;
			p.AddItem(17, shipId, -drawings);
			ship["level"] = level;
			// The ship stands where the request places it (placement 0: in the dock).
			(ship["pos_x"], ship["pos_y"], ship["placement_id"]) = ((double)Int(form, "pos_x"), (double)Int(form, "pos_y"), Int(form, "placement_id"));
			// The client keeps the item rows a reply leaves out, so the blueprints spent to the last go along at 0.
			var userData = UserData(p);
			AddArenaUserData(p, userData);
			if (drawings > 0 && p.ItemNum(17, shipId) == 0) ((List<Dictionary<string, object>>)userData["items"]).Add(Item(new GameItem { Category = 17, Id = shipId }));
			return Ok(new() { ["user_data"] = userData, ["ships"] = p.Ships });
		});
		// An object of the player's ships rises one level: that level's row in shipObjectList asks its gold and gives its hp and atk.
		Game("game/UpgradeUserShipObj.do", true, (form, p) =>
		{
			long id = Long(form, "user_ship_obj_id");
			var obj = p.Ships.SelectMany(s => ((List<object>)s["objdata"]).Cast<Dictionary<string, object>>()).FirstOrDefault(o => o.TryGetValue("user_ship_obj_id", out object key) && (long)key == id);
			if (obj == null) return Fail(DataNotExist, "no such ship object");
			int level = (int)obj["level"] + 1;
			var row = LevelRow("shipObjectList", (int)obj["obj_id"], level);
			if (row == null) return Fail(IllegalArgument, "the object is at its top level");
			if (p.Gold < (int)row["gold"]) return Fail(LessGold, "not enough gold");
			p.Gold -= (int)row["gold"];
			(obj["level"], obj["hp"], obj["atk"]) = (level, (int)row["hp"], (int)row["atk"]);
			return Ok();
		});

		// Arena and league: each answers an empty board (the guild chain and guild war keep their state in GameServer.GvG.cs).
		Game("game/StartPvPBattle.do", true, (form, p) => Ok(new() { ["pvp_battle_id"] = nextUniqueId++ }));
		// A grand arena match started takes one of the player's GA cost.
		Game("game/StartGABattle.do", true, (form, p) =>
		{
			if (ArenaOf(p).GACost < 1) return Fail(IllegalArgument, "not enough ga cost");
			// The point under way keeps its time: full an interval later (from now when full).
			ArenaOf(p).GACostMaxTime = Math.Max(ArenaOf(p).GACostMaxTime, NowMsec()) + GACostRecoverySec * 1000L;
			return Ok(new() { ["ga_battle_id"] = nextUniqueId++ });
		});
		// Its end wins the match with more rounds won than lost (-1: a round not fought); its points, gold, food and logs go as a PvP end's, and a win gives peridot points.
		Game("game/EndGABattle.do", true, (form, p) =>
		{
			var rounds = new[] { 1, 2, 3 }.Select(round => Int(form, "is_success" + round, -1)).ToList();
			bool win = rounds.Count(r => r == 1) > rounds.Count(r => r == 0);
			var (before, after) = EndMatch(p, form, win, (opponent, from, to) =>
			{
				ArenaOf(p).GAAttackLogs.Add(GALog("attack_log_id", opponent, to, win, form, to - from, p, opponent));
				ArenaOf(opponent).GADefenceLogs.Add(GALog("defence_log_id", p, PvPPoint(opponent), !win, form, 0, p, opponent));
				GALeagueReplayLogs.Add(LeagueReplayLog(p, opponent, win, true, "ga_log", ArenaOf(p).GAAttackLogs.Last()["round_log_data"]));
			});
			int peridot = p.PeridotPoint;
			if (win) p.PeridotPoint += GAWinPeridotPoint;
			return Ok(new() { ["result"] = new Dictionary<string, object> { ["my_rank_before"] = PvPRank(before, p), ["my_rank"] = PvPRank(after, p), ["my_rank_point_before"] = before, ["my_rank_point"] = after,
				["my_peridot_point_before"] = peridot, ["my_peridot_point"] = p.PeridotPoint } });
		});
		Game("game/GuildChainReadyQuestBattle.do", true, (form, p) =>
		{
			int quest = Int(form, "quest_id");
			if (QuestRow(quest) == null) return Fail(DataNotExist, "no such quest");
			return Ok(new()
			{
				["first_ships"] = new Dictionary<string, object> { ["round"] = 1, ["is_boss"] = 0, ["party"] = EnemyFleet(quest, 0) },
				["round"] = 1, ["end_round"] = 1, ["attack_id"] = (int)nextUniqueId++, ["used_hero_id_list"] = new List<object>(), ["helper_list"] = Helpers(p),
				["save_data"] = new Dictionary<string, object> { ["enemy_ships"] = new List<object>(), ["enemy_heroes"] = new List<object>() }, ["follow_ships"] = new List<object>(),
			});
		});
		foreach (string path in new[] { "game/GuildChainStartQuestBattle.do", "game/GuildChainNextQuestBattle.do" })
			Game(path, true, (form, p) =>
			{
				// a chain's start spends one of the term's guild chain stamina
				if (path.EndsWith("StartQuestBattle.do") && p.GuildChainStamina <= 0) return Fail(IllegalArgument, "no guild chain stamina left");
				if (path.EndsWith("StartQuestBattle.do")) p.GuildChainStamina--;
				return Ok(new() { ["enemy_ships"] = EnemyFleet(Int(form, "quest_id"), 0), ["enemy_pos_x"] = 0.0, ["enemy_pos_y"] = 60.0, ["enemy_dir"] = 180.0, ["round"] = 1, ["end_round"] = 1, ["attack_id"] = (int)nextUniqueId++, ["victory_conditions"] = new List<object>() });
			});

		// Purchases: the stores answer unpaid; the app-store ones are ShopServer.cs's.
		Game("iap/ConfirmIapUnderAge.do", true, (form, p) => Ok(new() { ["item_id"] = "", ["uniq_id"] = "" }));
		Game("game/NotifyCpShopOfferConfirmed.do", true, (form, p) => Ok());
		Game("gopay/StartGoPayPurchase.do", true, (form, p) => Ok(new() { ["need_parental_confirm"] = 0, ["item_id"] = form.GetValueOrDefault("product_id", ""), ["uniq_id"] = "U" + nextUniqueId++ }));
		Game("gopay/CompleteGoPayPurchase.do", true, (form, p) => Fail(3000, "the purchase is not paid"));

		// The chat server: GameServer.Arena.cs.
	}

	/// <summary>Adds a game route; a route that needs the session answers FORCE_RELOGIN without it.</summary>
	void Game(string path, bool session, Func<Dictionary<string, string>, GamePlayer, string> route)
	{
		routes[GamePath + path] = form =>
		{
			GamePlayer player = null;
			string cookie = form.GetValueOrDefault(CookieField, "");
			foreach (string part in cookie.Split(';', StringSplitOptions.TrimEntries))
				if (part.StartsWith(SessionCookie + "=")) Sessions.TryGetValue(part.Substring(SessionCookie.Length + 1), out player);
			if (session && player == null) return Fail(ForceRelogin, "no session");
			// The chat server's replies bring no player data along.
			replyPlayer = path.StartsWith("chat/") ? null : player;
			try { return route(form, player); }
			finally { replyPlayer = null; }
		};
	}

	string Register(Dictionary<string, string> form)
	{
		if (!Has(form, "uuid")) return Fail(IllegalArgument, "uuid is empty");
		var player = NewPlayer("A" + nextUserId, form["uuid"]);
		return Ok(new() { ["account_id"] = player.Account, ["account_uuid"] = player.Uuid });
	}

	string Login(Dictionary<string, string> form, string account)
	{
		if (!PlayersByAccount.TryGetValue(account, out var player))
		{
			// A game account from the account server logs in the first time as a new player.
			if (account == "" || form.ContainsKey("account_id")) return Fail(DataNotExist, "no such account");
			player = NewPlayer(account, form.GetValueOrDefault("uuid", ""));
		}
		string token = Guid.NewGuid().ToString("N");
		Sessions[token] = player;
		form[SetCookieField] = SessionCookie + "=" + token + "; Path=/";
		replyPlayer = player;
		return Ok(new()
		{
			["intro_tutorial"] = player.IntroTutorial,
			["ingame_tutorial"] = player.IngameTutorial,
			["borrowed_num"] = player.TakeBorrowedNum(),
			["kiyaku_consent"] = player.KiyakuConsent,
			["item_reward_list"] = new List<object>(),
		});
	}

	GamePlayer NewPlayer(string account, string uuid)
	{
		var player = new GamePlayer { UserId = nextUserId++, Account = account, Uuid = uuid };
		player.AddItem(19, 1, 1);
		player.Presents.Add(NewPresent("welcome", 8, 0, 3));
		// The mother ship carries its two facilities (as an enemy ship's objects of its level).
		long ship = nextUniqueId++;
		player.Ships.Add(new Dictionary<string, object> { ["key"] = ship, ["ship_id"] = 1, ["level"] = 1, ["sortie_index"] = 0, ["pos_x"] = 0.0, ["pos_y"] = 0.0, ["soldiers"] = new List<object>(),
			["objdata"] = new List<object> { new Dictionary<string, object> { ["user_ship_obj_id"] = nextUniqueId++, ["user_ship_id"] = ship, ["index"] = 0, ["obj_id"] = 1, ["level"] = 1, ["hp"] = 200, ["atk"] = 0 },
				new Dictionary<string, object> { ["user_ship_obj_id"] = nextUniqueId++, ["user_ship_id"] = ship, ["index"] = 1, ["obj_id"] = 2, ["level"] = 1, ["hp"] = 100, ["atk"] = 15 } } });
		player.Heroes.Add(Hero(player, 1, 1, 1));
		player.Heroes[0]["is_leader"] = 1;
		// The main quests of its first area that wait for none are open from the start.
		foreach (int area in player.Home.Areas) OpenAreaQuests(player, area);
		PlayersByAccount[account] = player;
		return player;
	}

	GamePresent NewPresent(string title, int category, int id, int num) => new GamePresent { Id = nextUniqueId++, Title = title, Reward = new GameItem { Category = category, Id = id, Num = num } };

	Dictionary<string, object> Hero(GamePlayer player, int heroId, int level, int rarity) => FillHeroStats(new Dictionary<string, object>
	{
		["user_hero_id"] = nextUniqueId++,
		["user_ship_id"] = 0,
		["hero_id"] = heroId,
		["personal_id"] = heroId,
		["level"] = level,
		["rarity"] = rarity,
		["job_level"] = 0,
		["exp"] = 0,
		["slot_num"] = 1,
		// a hero of a person awoken before comes awoken, as Awaken sets the heroes held then
		["awakening_type"] = player.Awoken.Contains(heroId) ? 2 : 0,
	});

	/// <summary>A hero row's hit points, attack and cannon values, from the master data by its level, rarity, evolution
	/// (evolve_count, none when absent) and job level, as the client's HeroUtil.Convert2UserData computes a row (GetHP,
	/// GetATK, GetHeroCannonSkillValue, GetHeroCannonIntervalValue); called wherever a row is made or its level changes.</summary>
	public static Dictionary<string, object> FillHeroStats(Dictionary<string, object> hero)
	{
		JsonNode Row(string list, object id) => BaseList(list).First(r => (int)r["id"] == Convert.ToInt32(id));
		JsonNode data = Row("heroList", hero["hero_id"]), rarity = RarityRow(RowInt(hero, "rarity")), evolution = Row("heroEvolutionList", RowInt(hero, "evolve_count"));
		int level = RowInt(hero, "level"), job = RowInt(hero, "job_level");
		int steps = (int)DefineValue("HERO_MAX_LEVEL") - 1;
		// The value at the level: the step to the max level in whole units (integer division), as the client takes it.
		float Grown(string stat) => (int)data["init_" + stat] + ((int)data["max_" + stat] - (int)data["init_" + stat]) / steps * (level - 1);
		// A coefficient of 0 or less is left out (all of hit points' and attack's, the job level's of the cannon values).
		float Kept(float coefficient) => coefficient > 0 ? coefficient : 1f;
		float Job(string list) => job > 0 && data[list]?.AsArray().Count > 0 ? (float)data[list][job - 1] : 1f;
		hero["hp"] = (int)(Grown("hp") * Kept((float)rarity["hp_coefficient"]) * Kept((float)evolution["hp_coefficient"]) * Kept(Job("job_change_hp_coef")));
		hero["atk"] = (int)(Grown("atk") * Kept((float)rarity["atk_coefficient"]) * Kept((float)evolution["atk_coefficient"]) * Kept(Job("job_change_atk_coef")));
		hero["cannon_skill"] = (int)(Grown("cannon_skill") * (float)rarity["cannon_skill_coefficient"] * (float)evolution["cannon_skill_coefficient"] * Kept(Job("job_change_c_skill_coef")));
		hero["cannon_interval"] = (int)(Grown("cannon_interval") * (float)rarity["cannon_interval_coefficient"] * (float)evolution["cannon_interval_coefficient"] * Kept(Job("job_change_c_interval_coef")));
		return hero;
	}

	/// <summary>Gems are spent from the free ones first; false, and nothing spent, when the player holds too few.</summary>
	static bool PayCp(GamePlayer p, int cost)
	{
		if (p.Cp < cost) return false;
		int free = Math.Min(p.CpFree, cost);
		p.CpFree -= free;
		p.CpBuy -= cost - free;
		return true;
	}

	/// <summary>Gold or food short of a cost is made up in gems at the cpRateList's rate, as the client's GoldConsume and
	/// FoodConsume offer before they send the same request; false, and nothing spent, when the gems fall short too.</summary>
	static bool PayResource(GamePlayer p, ref long held, long cost)
	{
		if (held < cost && !PayCp(p, ExchangeCp(cost - held))) return false;
		held = Math.Max(0, held - cost);
		return true;
	}

	/// <summary>The gems for an amount: between two cpRateList rows, linear from the lower one and rounded up; past the
	/// last row, the last row's gems.</summary>
	static int ExchangeCp(long amount)
	{
		var rows = BaseList("cpRateList");
		for (int i = rows.Count - 1; i >= 0; i--)
		{
			double resource = (long)rows[i]["resource"], cp = (int)rows[i]["cp"];
			if (resource >= amount) continue;
			if (i == rows.Count - 1) break;
			double perCp = ((long)rows[i + 1]["resource"] - resource) / ((int)rows[i + 1]["cp"] - cp);
			return (int)Math.Ceiling(cp + (amount - resource) / perCp);
		}
		return (int)rows[^1]["cp"];
	}

	string EndBattle(Dictionary<string, string> form, GamePlayer p, bool quest)
	{
		bool success = Int(form, "is_success") == 1;
		if (quest) CheatLogs[p] = (form.GetValueOrDefault("object_param"), form.GetValueOrDefault("damage"));
		int gold = success ? 100 + Int(form, "gold") : 0;
		int food = success ? 100 + Int(form, "food") : 0;
		int cp = success ? 1 : 0;
		p.Gold += gold;
		p.Food += food;
		p.CpFree += cp;
		var result = QuestResult(gold, food, cp);
		// A win's heroes, those aboard the ships sortied, take HeroWinExp and the levels it reaches.
		if (success)
			foreach (var hero in p.Heroes.Where(h => Longs(form, "user_ship_id").Contains(Convert.ToInt64(h["user_ship_id"]))))
			{
				int exp = RowInt(hero, "exp") + HeroWinExp;
				GrowHero(hero, ("exp", exp), ("level", Math.Max(RowInt(hero, "level"), HeroLevel(RowInt(hero, "hero_id"), exp))));
			}
		if (success && battles.TryGetValue(p, out GameBattle battle))
		{
			bool first = p.ClearedQuests.Add(battle.QuestId);
			p.BestPoints[battle.QuestId] = Math.Max(p.BestPoints.GetValueOrDefault(battle.QuestId), Int(form, "point"));
			p.AcceptedQuests.Remove(battle.QuestId);
			// The quests that wait for this one (activate_condition 1 or 2: activate_parameter, the quest before) open.
			OpenQuests(p, row => (int)row["activate_parameter"] == battle.QuestId && (int)row["activate_condition"] is 1 or 2);
			// The quest's fixed rewards, and the hero an awakening quest awakens.
			result["rewards"] = FixedRewards(p, battle.QuestId);
			result["awakening_personal_id"] = Awaken(p, battle.QuestId);
			// Its ships and landmark come with its first clear only (the chart and the quest list show them until it is cleared).
			if (first) GiveShipsAndLandmark(p, battle.QuestId, result);
		}
		var reply = new Dictionary<string, object> { ["result"] = result };
		if (quest) reply["levelup"] = new Dictionary<string, object> { ["level"] = PlayerLevel(p), ["friend_max"] = 20, ["stamina_max"] = 30, ["friend_max_before"] = 20, ["stamina_max_before"] = 30 };
		return Ok(reply);
	}

	/// <summary>The quests of the rows chosen open to the player, but those it holds or has cleared.</summary>
	static void OpenQuests(GamePlayer p, Func<JsonNode, bool> chosen)
	{
		foreach (int quest in QuestRows().Where(chosen).Select(row => (int)row["id"]))
			if (!p.ClearedQuests.Contains(quest) && !p.AcceptedQuests.Contains(quest)) p.AcceptedQuests.Add(quest);
	}

	/// <summary>The main quests of an area that wait for none (type 1, activate_condition 0) open once the player holds the
	/// area: a new player's first, an area opened (a hard area's too: its twins of them).</summary>
	static void OpenAreaQuests(GamePlayer p, int area) => OpenQuests(p, row => (int)row["area_id"] == area && (int)row["type"] == 1 && (int)row["activate_condition"] == 0);

	static Dictionary<string, object> QuestResult(int gold, int food, int cp) => new Dictionary<string, object>
	{
		["win_gold"] = gold, ["win_food"] = food, ["win_cp"] = cp, ["win_3Star_cp"] = 0, ["win_ship_list"] = new List<object>(), ["win_landmark"] = 0,
		["take_gold"] = 0, ["take_food"] = 0, ["awakening_personal_id"] = 0, ["guild_cmd_reward"] = new List<object>(), ["event_effect_msg"] = "",
		["rewards"] = new List<object>(), ["crews"] = new List<object>(),
	};

	string LoginBonus(GamePlayer p, bool receive)
	{
		bool received = false;
		if (receive && !p.LoginBonusShown)
		{
			p.LoginBonusDate = DateTime.UtcNow.Date;
			p.LoginBonusDay++;
			p.Presents.Add(NewPresent("login bonus day " + p.LoginBonusDay, 1, 1, 1));
			received = true;
		}
		// A week's calendar: the eighth day received starts it again.
		int today = (p.LoginBonusDay - 1) % 7 + 1;
		var calendar = Enumerable.Range(1, 7).Select(day => new Dictionary<string, object>
		{
			["seq_no"] = day, ["month"] = 1, ["type"] = 0, ["reward_list"] = new[] { Item(new GameItem { Category = 1, Id = 1, Num = 1 }) },
			["is_received"] = day <= today ? 1 : 0, ["is_featured"] = day == 7 ? 1 : 0,
		}).ToList();
		var reply = new Dictionary<string, object> { ["bonus_calendar"] = calendar };
		// The calendar shown again (ShowLoginBonus.do) holds the day last received.
		if (received || (!receive && p.LoginBonusDay > 0)) reply["received_bonus"] = calendar[today - 1];
		return Ok(reply);
	}

	static List<object> Missions(GamePlayer p) => Enumerable.Range(1, 3).Select(id => (object)new Dictionary<string, object>
	{
		["mission_id"] = id, ["place_id"] = 0, ["title_text"] = "clear " + id + " quests", ["explain_text"] = "",
		["val"] = Math.Min(id, p.ClearedQuests.Count), ["max_val"] = id, ["is_completed"] = p.ClearedQuests.Count >= id ? 1 : 0,
		["is_received"] = p.ReceivedMissions.Contains(id) ? 1 : 0, ["reward_list"] = new[] { Item(new GameItem { Category = 3, Id = 0, Num = 10 }) },
	}).ToList();

	string Formation(Dictionary<string, string> form, GamePlayer p)
	{
		foreach (var field in form.Where(f => f.Key.StartsWith("user_ship_id") || f.Key.StartsWith("user_hero_id") || f.Key.StartsWith("sortie_index")))
			p.Formation[field.Key] = field.Value;
		return Ok();
	}

	/// <summary>A value of a ship's level row in shipList; 0 when the ship has no row for the level.</summary>
	static int ShipLevelValue(int shipId, int level, string field) => (int?)LevelRow("shipList", shipId, level)?[field] ?? 0;

	/// <summary>The row of a level (level_id) in the level list of a master data row (a ship's, a ship object's).</summary>
	static JsonNode LevelRow(string list, int id, int level) => BaseList(list).FirstOrDefault(s => (int)s["id"] == id)?["level"].AsArray().FirstOrDefault(l => (int)l["level_id"] == level);

	/// <summary>The player's data in the shape of UserData: parameters, CP, items, ships, quests and heroes.</summary>
	static Dictionary<string, object> UserData(GamePlayer p) => new Dictionary<string, object>
	{
		["param"] = new Dictionary<string, object>
		{
			["name"] = PlayerName(p), ["level"] = PlayerLevel(p), ["exp"] = PlayerExp(p), ["gold"] = p.Gold, ["food"] = p.Food,
			["gold_max"] = ResourceMax, ["food_max"] = ResourceMax, ["stamina"] = p.Home.Stamina, ["stamina_max"] = p.Home.StaminaMax, ["hero_max"] = 100, ["crew_max"] = 100,
			["dockyard_point"] = p.Home.DockyardPoint, ["guild_chain_stamina"] = p.GuildChainStamina,
			["free_gacha_point"] = p.FreeGachaPoint, ["deco_point"] = p.DecoPoint, ["peridot_point"] = p.PeridotPoint, ["stamina_max_time"] = p.Home.StaminaMaxTime, ["stamina_recovery_sec"] = StaminaRecoverySec,
		},
		["cp"] = Cp(p),
		["items"] = p.Items.Where(i => i.Num > 0).Select(Item).ToList(),
		["ships"] = p.Ships,
		["quests"] = p.AcceptedQuests.Union(p.ClearedQuests).Order().Select(q => (object)new Dictionary<string, object>
		{
			["quest_id"] = q, ["is_accepted"] = p.AcceptedQuests.Contains(q) ? 1 : 0, ["is_cleared"] = p.ClearedQuests.Contains(q) ? 1 : 0, ["is_new"] = 0,
			["best_point"] = p.BestPoints.GetValueOrDefault(q),
		}).ToList(),
		["soldiers"] = Soldiers(p),
		["unlocks"] = Unlocks(p),
		["login_bonus"] = p.LoginBonusShown ? 0 : 1,
		["special_login_bonus"] = p.EventLoginBonusToday ? 1 : 0,
		["has_login_drama"] = string.IsNullOrEmpty(p.LoginDrama) ? 0 : 1,
		["campaign"] = p.Campaigns,
		["landmarks"] = HomeLandmarks(p),
		["products"] = HomeProducts(p),
		["areas"] = p.Home.Areas,
		["expedition"] = new Dictionary<string, object> { ["available_reset_num"] = p.Home.ExpeditionResets },
	};

	static Dictionary<string, object> Item(GameItem item) => new Dictionary<string, object> { ["category"] = item.Category, ["id"] = item.Id, ["num"] = item.Num, ["max"] = 0, ["total_num"] = item.Num, ["param"] = "" };

	static Dictionary<string, object> Present(GamePresent present) => new Dictionary<string, object>
	{
		["user_present_id"] = present.Id, ["is_new"] = present.Read ? 0 : 1, ["reward_list"] = present.Reward == null ? new object[0] : new[] { Item(present.Reward) }, ["is_received"] = 0,
		["title"] = present.Title, ["body"] = "", ["received_time"] = Now(), ["limit_time"] = Now() + 30L * 24 * 3600,
	};

	static Dictionary<string, object> Cp(GamePlayer p) => new Dictionary<string, object> { ["cp_free"] = p.CpFree, ["cp_buy"] = p.CpBuy, ["cp_total"] = p.Cp };

	/// <summary>The hero that leads a player's fleet: the row with is_leader (the first row while none has it).</summary>
	static Dictionary<string, object> Leader(GamePlayer p) => p.Heroes.FirstOrDefault(h => RowInt(h, "is_leader") == 1) ?? p.Heroes.First();

	/// <summary>A player's leader as a profile, a ranking row or a ready reply names it.</summary>
	static Dictionary<string, object> LeaderHero(GamePlayer p)
	{
		var hero = Leader(p);
		return new Dictionary<string, object> { ["hero_id"] = hero["hero_id"], ["hero_level"] = hero["level"], ["hero_rarity"] = hero["rarity"], ["hero_job_level"] = hero["job_level"], ["hero_awakening"] = RowInt(hero, "awakening_type"),
			["hero_hp"] = hero["hp"], ["hero_atk"] = hero["atk"], ["hero_cannon_skill"] = hero["cannon_skill"], ["hero_cannon_interval"] = hero["cannon_interval"] };
	}

	/// <summary>The name a player gave itself, else its account.</summary>
	static string PlayerName(GamePlayer p) => p.Name ?? p.Account;

	/// <summary>Another player as the friend window and the sortie's helpers show it: its name and its leader with the leader's values.</summary>
	static Dictionary<string, object> Profile(GamePlayer p) => new Dictionary<string, object>(LeaderHero(p))
	{
		["status"] = 0, ["user_id"] = p.UserId, ["name"] = PlayerName(p), ["level"] = PlayerLevel(p), ["last_play_time"] = Now(),
	};

	static Dictionary<string, object> GachaPack() => new Dictionary<string, object>
	{
		["id"] = 1, ["name"] = "hero gacha", ["num"] = 0, ["message"] = "", ["term_message"] = "", ["gacha_type"] = 3, ["direction_type"] = 1, ["has_matome"] = 10,
		["state_1"] = new Dictionary<string, object> { ["point_type"] = 3, ["item_category"] = 3, ["multi_num"] = 1, ["point"] = GachaCost, ["discounted_point"] = GachaCost },
		["state_2"] = new Dictionary<string, object> { ["point_type"] = 5, ["item_category"] = GachaTicket, ["item_id"] = 1, ["multi_num"] = 1, ["point"] = 1, ["discounted_point"] = 1 },
		["lineup_list"] = new List<object>(), ["explanation"] = "", ["probability"] = "", ["banner"] = new Dictionary<string, object> { ["banner_type"] = 0 },
	};


	static Dictionary<string, object> Functions() => new[] { "enable_chat", "enable_store", "enable_pvp", "enable_ranking", "enable_ga", "enable_guild", "enable_use_post", "enable_send_cheat_data_quest", "enable_ga_replay", "enable_league_pvp", "enable_league_ga" }.ToDictionary(f => f, f => (object)1);

	string Ok(Dictionary<string, object> fields = null)
	{
		var reply = new Dictionary<string, object> { ["res_code"] = 0, ["res_msg"] = "", ["server_time"] = NowMsec() };
		if (replyPlayer != null)
		{
			var userData = UserData(replyPlayer);
			AddArenaUserData(replyPlayer, userData);
			reply["user_data"] = userData;
		}
		foreach (var field in fields ?? new Dictionary<string, object>()) reply[field.Key] = field.Value;
		return Json(reply);
	}

	static string Fail(int resCode, string msg) => Json(new Dictionary<string, object> { ["res_code"] = resCode, ["res_msg"] = msg, ["server_time"] = NowMsec() });

	static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	static int Int(Dictionary<string, string> form, string key, int otherwise = 0) => int.TryParse(form.GetValueOrDefault(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : otherwise;

	static long Long(Dictionary<string, string> form, string key) => long.TryParse(form.GetValueOrDefault(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out long value) ? value : 0;

	/// <summary>A list sent in one field, its values joined by "_" or ",".</summary>
	static List<long> Longs(Dictionary<string, string> form, string key) => form.GetValueOrDefault(key, "").Split(new[] { '_', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => long.Parse(v, CultureInfo.InvariantCulture)).ToList();
}
