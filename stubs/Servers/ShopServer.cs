// Stand-in for the game server's shop routes: the scout board (its lineup, premium items, reset and
// purchases, the wanted poster trade for the posters the hero asks for), the point shops (their lineups and purchases), the
// box gacha (its draws and refills), the event login bonus, the lucky wheel, the rotation banners' images, receiving presents, and the age registration that in-app
// purchases ask for, the CP packs and their purchase, granted only on the store's receipt for a
// purchase the player started. Each answers from the player's in-memory state, charges the cost that a
// scout campaign running for the player lowers, and refuses a purchase that the player's gold, food,
// CP or points do not pay for.
namespace Servers;

public sealed partial class StandInServer
{
	/// <summary>CP that a new scout lineup costs.</summary>
	public const int ScoutResetCp = 10;
	/// <summary>The reply when the age asked for by a purchase is not registered yet.</summary>
	public const int AgeNotRegistered = 50208;
	/// <summary>The reply when the box gacha's box holds no prize (ResCode.GACHA_BOX_EMPTY).</summary>
	public const int GachaBoxEmpty = 1501;

	// resource_type of a scout or dockyard lineup entry: gold, food, gem (CP), dockyard points, as Scout.ReqResource numbers them.
	const int ResourceGold = 0, ResourceFood = 1, ResourceGem = 2, ResourceDockyardPoint = 7;
	// scout_category_type: hero, crew, item (ScoutCategoryDef).
	const int ScoutHero = 1, ScoutItem = 3;
	// point_type of a premium item: CP (ItemDef).
	const int PointCp = 3;
	// item categories (ItemDef): hero, stamina potion, wanted poster.
	const int ItemHero = 6, ItemStaminaPotion = 8, ItemWantedPoster = 18;

	sealed class ScoutSlot
	{
		public int Index, LineupId, Category, ItemType, Resource, Price;
		public long ParamId;
		public bool Bought;
	}

	readonly Dictionary<GamePlayer, List<ScoutSlot>> scoutBoards = new Dictionary<GamePlayer, List<ScoutSlot>>();
	readonly Dictionary<GamePlayer, int> birthYears = new Dictionary<GamePlayer, int>();

	void AddShopRoutes()
	{
		// The images of the home port's rotation banners (basedata/bannerList.json) under banner_asset_url.
		foreach (string banner in new[] { "home_a", "home_b" })
			routes["/banner/assets/" + banner + ".png"] = form => banner;
		Game("game/GetUserScoutLineup.do", true, (form, p) => Ok(new()
		{
			["refresh_unix_time"] = Now() + 3600, ["scout_items"] = ScoutBoard(p).Select(ScoutEntry).ToList(), ["scout_crew_datas"] = new List<object>(),
			["premium_items"] = PremiumBoard(p).Select(PremiumEntry).ToList(), ["is_renewed"] = 0, ["reset_cp"] = ScoutResetCp,
		}));
		Game("game/ResetUserScoutLineup.do", true, (form, p) =>
		{
			if (!PayCp(p, CampaignCost(p, ScoutResetCp, CampaignScoutResetDiscount))) return Fail(LessCp, "not enough CP");
			scoutBoards[p] = NewScoutBoard();
			return Ok(new() { ["scout_items"] = ScoutBoard(p).Select(ScoutEntry).ToList(), ["scout_crew_datas"] = new List<object>(), ["reset_cp"] = ScoutResetCp });
		});
		Game("game/ScoutUserHero.do", true, (form, p) => BuyScoutSlot(form, p, ScoutHero));
		Game("game/ScoutUserItem.do", true, (form, p) => BuyScoutSlot(form, p, ScoutItem));
		Game("game/ScoutUserCrew.do", true, (form, p) => Fail(DataNotExist, "no crew on the board"));
		Game("game/ScoutUseWantedPoster.do", true, (form, p) =>
		{
			int heroId = Int(form, "item_id");
			int needed = PostersNeeded(heroId);
			if (p.ItemNum(ItemWantedPoster, heroId) < Math.Max(1, needed)) return Fail(LessItem, "not enough wanted posters");
			p.AddItem(ItemWantedPoster, heroId, -needed);
			var hero = Hero(p, heroId, 1, 1);
			p.Heroes.Add(hero);
			return Ok(new() { ["hero"] = hero, ["used_item"] = Item(new GameItem { Category = ItemWantedPoster, Id = heroId, Num = p.ItemNum(ItemWantedPoster, heroId) }) });
		});
		// The point shops (shop_type 1: decoration points, 2: the grand arena's peridot points), each a lineup of its own.
		Game("game/GetPointShopLineup.do", true, (form, p) => Ok(new() { ["items"] = PointShop(p, Int(form, "shop_type")).Select(PointShopEntry).ToList() }));
		Game("game/PurchaseDecorationPointShopItem.do", true, (form, p) => BuyWithPoints(form, p, DecoPointShop, ref p.DecoPoint));
		Game("game/PurchaseGaShopItem.do", true, (form, p) => BuyWithPoints(form, p, GaShop, ref p.PeridotPoint));
		Game("game/PurchasePremiumItem.do", true, (form, p) =>
		{
			var slot = PremiumBoard(p).FirstOrDefault(s => s.LineupId == Int(form, "lineup_id", -1));
			if (slot == null) return Fail(DataNotExist, "no such premium item");
			if (slot.RestockAt > NowMsec()) return Fail(IllegalArgument, "sold out");
			if (!PayCp(p, CampaignCost(p, slot.Price, CampaignScout))) return Fail(LessCp, "not enough CP");
			p.AddItem(slot.ItemType, (int)slot.ParamId, 1);
			slot.RestockAt = NowMsec() + 86400000;
			return Ok(new() { ["result"] = PremiumEntry(slot) });
		});

		// The lucky wheel: its prizes, costs and free spins; a spin (1 free, 2 once, 3 ten times)
		// is paid, its prizes (stamina) go to the player and onto the board of the last winners.
		Game("game/LuckywheelInit.do", true, (form, p) => Ok(new()
		{
			["result"] = 0, ["playOnceCost"] = WheelOnceCp, ["playTenCost"] = WheelTenCp, ["freeplayRemainCount"] = FreeSpins(p), ["freeplayMaxCount"] = 1,
			["luckywheelFreeNextRecTs"] = FreeSpins(p) > 0 ? 0 : Math.Max(1, 86400 - (Now() - wheelFreeSpun[p])),
			["lwbList"] = Enumerable.Range(0, WheelPrizes).Select(i => Item(WheelPrize(i))).ToList(),
		}));
		Game("game/LuckywheelResult.do", true, (form, p) =>
		{
			int type = Int(form, "playType");
			if (type == 1 && FreeSpins(p) <= 0) return Fail(IllegalArgument, "no free spin left");
			if (type != 1 && !PayCp(p, type == 3 ? WheelTenCp : WheelOnceCp)) return Fail(LessCp, "not enough CP");
			if (type == 1) wheelFreeSpun[p] = Now();
			var won = Enumerable.Range(0, type == 3 ? 10 : 1).Select(_ => (int)(nextUniqueId++ % WheelPrizes)).ToList();
			foreach (int i in won)
			{
				Give(p, WheelPrize(i));
				wheelBoard.Insert(0, (PlayerName(p), WheelPrize(i)));
			}
			if (wheelBoard.Count > 10) wheelBoard.RemoveRange(10, wheelBoard.Count - 10);
			return Ok(new() { ["resultIndex"] = won });
		});
		Game("game/LuckywheelResultBoard.do", true, (form, p) => Ok(new()
		{
			["result"] = 0, ["resultBoardNameList"] = wheelBoard.Select(w => w.Name).ToList(), ["resultBoardList"] = wheelBoard.Select(w => Item(w.Prize)).ToList(),
		}));

		Game("game/ReceivePresent.do", true, (form, p) =>
		{
			long id = Long(form, "user_present_id");
			var received = Int(form, "is_all") == 1 ? p.Presents.Where(x => x.Reward != null).ToList() : p.Presents.Where(x => x.Id == id).ToList();
			if (received.Count == 0) return Fail(DataNotExist, "no such present");
			foreach (var present in received)
			{
				// A message (no reward) received from its cell is gone, with nothing to add.
				if (present.Reward != null) Give(p, present.Reward);
				p.Presents.Remove(present);
			}
			return Ok(new() { ["presents"] = p.Presents.Select(Present).ToList() });
		});

		// A purchase asks for the player's age first: without it the store start answers that the
		// age is not registered; under 20 the purchase needs a parent's confirmation.
		Game("iap/UserAgeChangeExec.do", true, (form, p) =>
		{
			birthYears[p] = Int(form, "year");
			return Ok(new() { ["limit"] = IsUnderAge(p) ? 5000 : 0 });
		});
		foreach (string store in new[] { "apple/StartIapPurchaseApple.do", "google/StartIapPurchaseGoogle.do" })
			Game(store, true, (form, p) =>
			{
				if (!birthYears.ContainsKey(p)) return Fail(AgeNotRegistered, "the age is not registered");
				string uniqId = "U" + nextUniqueId++;
				pendingPurchases[uniqId] = (p, form.GetValueOrDefault("product_id", ""));
				return Ok(new() { ["need_parental_confirm"] = IsUnderAge(p) ? 1 : 0, ["item_id"] = form.GetValueOrDefault("product_id", ""), ["uniq_id"] = uniqId });
			});

		// The CP packs on sale; a purchase is granted only on the store's receipt for a purchase that
		// this player started (the receipt's order names its uniq_id as developer payload). The
		// billing stand-in gives no receipt unless a test pays the purchase. The list is the store's,
		// without the player's data: the boot asks for it without waiting, and the game takes a
		// reply's player data in whenever it comes.
		Game("iap/CpProductList.do", true, (form, p) =>
		{
			replyPlayer = null;
			return Ok(new()
			{
				["product_list"] = CpPacks.Select(c => (object)new Dictionary<string, object>
				{
					["product_id"] = c.Id, ["item_name"] = c.Id, ["add_cp"] = 1, ["cp_buy"] = c.CpBuy, ["cp_free"] = c.CpFree,
					["img_name"] = "", ["shopitem_type"] = 0, ["priority"] = c.CpBuy, ["group_id"] = 0, ["display_shop"] = 1,
					["limited_item"] = new Dictionary<string, object> { ["is_first_only"] = 0, ["message"] = "" }, ["prizes"] = new List<object>(),
				}).ToList(),
				["monthly_card_deadline"] = 0,
			});
		});
		foreach (string store in new[] { "apple/CompleteIapPurchaseApple.do", "google/CompleteIapPurchaseGoogle.do" })
			Game(store, true, (form, p) =>
			{
				string uniqId = PaidOrder(form.GetValueOrDefault("receipt_data", ""), out string productId);
				if (uniqId == null || !pendingPurchases.TryGetValue(uniqId, out var pending) || pending.Player != p || pending.ProductId != productId)
					return Fail(3000, "the purchase is not paid");
				pendingPurchases.Remove(uniqId);
				var pack = CpPacks.First(c => c.Id == productId);
				p.CpBuy += pack.CpBuy;
				p.CpFree += pack.CpFree;
				return Ok(new() { ["cp"] = pack.CpBuy + pack.CpFree, ["cp_destination"] = 0, ["msg"] = "", ["stat"] = 0 });
			});
	}

	/// <summary>A reward of gold, food or CP (categories 1 to 3), stamina (19) or free gacha points (26) goes to the player's parameter (free CP), a hero (6), crew (7) or ship (4) to the player's heroes, crews or ships, any other to the items.</summary>
	void Give(GamePlayer p, GameItem reward)
	{
		if (reward.Category == 1) p.Gold += reward.Num;
		else if (reward.Category == 2) p.Food += reward.Num;
		else if (reward.Category == 3) p.CpFree += reward.Num;
		else if (reward.Category == 19) p.Home.Stamina += reward.Num;
		else if (reward.Category == 26) p.FreeGachaPoint += reward.Num;
		else if (reward.Category == 6) for (int i = 0; i < reward.Num; i++) p.Heroes.Add(Hero(p, reward.Id, 1, 1));
		else if (reward.Category == 7) for (int i = 0; i < reward.Num; i++) p.Crews.Add(new Dictionary<string, object> { ["user_crew_id"] = nextUniqueId++, ["user_hero_id"] = 0L, ["crew_id"] = reward.Id, ["level"] = 1, ["rarity"] = 1 });
		else if (reward.Category == 4) for (int i = 0; i < reward.Num; i++) p.Ships.Add(new Dictionary<string, object> { ["key"] = nextUniqueId++, ["ship_id"] = reward.Id, ["level"] = 1, ["sortie_index"] = 0, ["pos_x"] = 0.0, ["pos_y"] = 0.0, ["soldiers"] = new List<object>(), ["objdata"] = new List<object>() });
		else p.AddItem(reward.Category, reward.Id, reward.Num);
	}

	public const int WheelOnceCp = 50, WheelTenCp = 500, WheelPrizes = 12;
	static GameItem WheelPrize(int i) => new GameItem { Category = 19, Id = 1 + i, Num = 1 };
	/// <summary>When the player last spun for free (Unix seconds): one free spin a day.</summary>
	readonly Dictionary<GamePlayer, long> wheelFreeSpun = new Dictionary<GamePlayer, long>();
	int FreeSpins(GamePlayer p) => wheelFreeSpun.TryGetValue(p, out long at) && Now() - at < 86400 ? 0 : 1;
	readonly List<(string Name, GameItem Prize)> wheelBoard = new List<(string, GameItem)>();

	static readonly (string Id, int CpBuy, int CpFree)[] CpPacks = { ("cp_100", 100, 0), ("cp_550", 500, 50) };

	readonly Dictionary<string, (GamePlayer Player, string ProductId)> pendingPurchases = new Dictionary<string, (GamePlayer, string)>();

	/// <summary>
	/// The uniq_id (developer payload) and product of the order in a store receipt sent as the game
	/// sends it (base64 of {"data": base64 of the order, "signature"}); null when it holds none.
	/// </summary>
	static string PaidOrder(string receiptData, out string productId)
	{
		productId = null;
		try
		{
			var receipt = System.Text.Json.JsonDocument.Parse(Convert.FromBase64String(receiptData.Replace(' ', '+')));
			var order = System.Text.Json.JsonDocument.Parse(Convert.FromBase64String(receipt.RootElement.GetProperty("data").GetString()));
			productId = order.RootElement.GetProperty("productId").GetString();
			return order.RootElement.GetProperty("developerPayload").GetString();
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>The premium items of the scout board, priced in CP (one a player can pay, one too dear); each sold out for a day once bought.</summary>
	sealed class PremiumSlot
	{
		public int LineupId, ItemType, Price;
		public long ParamId, RestockAt;
	}

	readonly Dictionary<GamePlayer, List<PremiumSlot>> premiumBoards = new Dictionary<GamePlayer, List<PremiumSlot>>();

	List<PremiumSlot> PremiumBoard(GamePlayer p)
	{
		if (!premiumBoards.TryGetValue(p, out var board))
			premiumBoards[p] = board = new List<PremiumSlot>
			{
				new PremiumSlot { LineupId = 11, ItemType = ItemStaminaPotion, ParamId = 0, Price = 100 },
				new PremiumSlot { LineupId = 12, ItemType = ItemStaminaPotion, ParamId = 0, Price = 1000 },
			};
		return board;
	}

	static Dictionary<string, object> PremiumEntry(PremiumSlot s) => new Dictionary<string, object>
	{
		["lineup_id"] = s.LineupId, ["item_type"] = s.ItemType, ["item_id"] = s.ParamId, ["item_num"] = 1, ["point_type"] = PointCp, ["price"] = s.Price,
		["shop_type"] = 0, ["tm_restock"] = s.RestockAt, ["level"] = 1,
	};

	/// <summary>The wanted posters that the hero's row in the base data asks for.</summary>
	static int PostersNeeded(int heroId)
	{
		foreach (var hero in BaseList("heroList"))
			if ((int)hero["id"] == heroId) return (int)hero["wanted_poster"];
		return 0;
	}

	public sealed partial class GamePlayer
	{
		/// <summary>An event's login bonus waits for the player's next start (it comes with user_data); each later day of its 3-day calendar brings the next day's.</summary>
		public bool EventLoginBonusDue;
		/// <summary>The event's days received, and the (UTC) day the last one was.</summary>
		public int EventLoginBonusDay;
		public DateTime EventLoginBonusDate;
		public bool EventLoginBonusToday => EventLoginBonusDue || (EventLoginBonusDay > 0 && EventLoginBonusDay < 3 && EventLoginBonusDate != DateTime.UtcNow.Date);
		/// <summary>The event login bonus received: its calendar, shown again from the home port's calendar button.</summary>
		public Dictionary<string, object> EventLoginBonusShown;
	}

	/// <summary>The event login bonus due: its calendar and today's reward, which goes into the presents.</summary>
	string EventLoginBonus(GamePlayer p)
	{
		var bonus = new List<object>();
		if (p.EventLoginBonusToday)
		{
			if (p.EventLoginBonusDue) p.EventLoginBonusDay = 0;
			p.EventLoginBonusDue = false;
			p.EventLoginBonusDay++;
			p.EventLoginBonusDate = DateTime.UtcNow.Date;
			p.Presents.Add(NewPresent("event login bonus", 1, 1, 1));
			var calendar = Enumerable.Range(1, 3).Select(day => new Dictionary<string, object>
			{
				["seq_no"] = day, ["month"] = 1, ["type"] = 1, ["reward_list"] = new[] { Item(new GameItem { Category = 1, Id = 1, Num = 1 }) },
				["is_received"] = day <= p.EventLoginBonusDay ? 1 : 0, ["is_featured"] = day == 3 ? 1 : 0,
			}).ToList();
			bonus.Add(p.EventLoginBonusShown = new Dictionary<string, object> { ["banner"] = "event", ["period"] = "3 days", ["received_bonus"] = calendar[p.EventLoginBonusDay - 1], ["bonus_calendar"] = calendar });
		}
		return Ok(new() { ["bonus"] = bonus });
	}

	bool IsUnderAge(GamePlayer p) => DateTime.UtcNow.Year - birthYears[p] < 20;

	List<ScoutSlot> ScoutBoard(GamePlayer p)
	{
		if (!scoutBoards.TryGetValue(p, out var board)) scoutBoards[p] = board = NewScoutBoard();
		return board;
	}

	List<ScoutSlot> NewScoutBoard()
	{
		int hero = 1 + (int)(nextUniqueId++ % GachaHeroes);
		return new List<ScoutSlot>
		{
			new ScoutSlot { Index = 0, LineupId = 1, Category = ScoutHero, ParamId = hero, ItemType = ItemHero, Resource = ResourceGold, Price = 1000 },
			new ScoutSlot { Index = 1, LineupId = 2, Category = ScoutItem, ParamId = 0, ItemType = ItemStaminaPotion, Resource = ResourceFood, Price = 500 },
			new ScoutSlot { Index = 2, LineupId = 3, Category = ScoutHero, ParamId = 1 + hero % GachaHeroes, ItemType = ItemHero, Resource = ResourceGem, Price = 1000 },
		};
	}

	static Dictionary<string, object> ScoutEntry(ScoutSlot s) => new Dictionary<string, object>
	{
		["index"] = s.Index, ["lineup_id"] = s.Bought ? -1 : s.LineupId, ["param_id"] = s.ParamId, ["item_type"] = s.ItemType, ["num"] = 1,
		["scout_category_type"] = s.Category, ["resource_type"] = s.Resource, ["group_id"] = 0, ["price"] = s.Price,
	};

	string BuyScoutSlot(Dictionary<string, string> form, GamePlayer p, int category)
	{
		var slot = ScoutBoard(p).FirstOrDefault(s => s.Index == Int(form, "index", -1));
		if (slot == null || slot.Category != category) return Fail(DataNotExist, "no such lineup");
		if (slot.Bought) return Fail(IllegalArgument, "already bought");
		int price = CampaignCost(p, slot.Price, CampaignScout);
		switch (slot.Resource)
		{
			case ResourceGold:
				if (!PayResource(p, ref p.Gold, price)) return Fail(LessItem, "not enough gold");
				break;
			case ResourceFood:
				if (!PayResource(p, ref p.Food, price)) return Fail(LessItem, "not enough food");
				break;
			default:
				if (!PayCp(p, price)) return Fail(LessCp, "not enough CP");
				break;
		}
		slot.Bought = true;
		if (category != ScoutHero)
		{
			p.AddItem(slot.ItemType, (int)slot.ParamId, 1);
			return Ok();
		}
		var hero = Hero(p, (int)slot.ParamId, 1, 1);
		p.Heroes.Add(hero);
		return Ok(new() { ["hero"] = hero });
	}

	// Campaign types (CampaignTypeDef): the scout reset's discount, a quest's stamina, the scout's purchases' rate and the dockyard's two.
	const int CampaignScoutResetDiscount = 8, CampaignQuestStamina = 12, CampaignScout = 17, CampaignDockyard = 35, CampaignDockyardReset = 36;

	/// <summary>The cost under the player's campaign of that type running now (its param1, a percent of the cost), as the game counts it.</summary>
	static int CampaignCost(GamePlayer p, int cost, int type)
	{
		long now = NowMsec();
		var campaign = p.Campaigns.FirstOrDefault(c => Convert.ToInt32(c["type"]) == type && Convert.ToInt64(c["start"]) <= now && now < Convert.ToInt64(c["end"]));
		return campaign == null ? cost : cost * Convert.ToInt32(campaign["param1"]) / 100;
	}

	/// <summary>The box gacha's pack id; its box holds one of each of these heroes, drawn in turn.</summary>
	public const int BoxGachaId = 2;
	static readonly int[] BoxHeroes = { 2, 3, 4 };

	public sealed partial class GamePlayer
	{
		/// <summary>How many prizes the player has drawn from the box gacha's box since it was last filled.</summary>
		public int BoxDrawn;
		public int FreeGachaPoint;
		/// <summary>The points of the point shops: decoration points (PvP) and peridot points (the grand arena).</summary>
		public int DecoPoint, PeridotPoint;
	}

	static Dictionary<string, object>[] GachaPacks(GamePlayer p) => new[] { GachaPack(), BoxPack(p), FreePack() };

	/// <summary>A draw's reply: what it used and gave, and the packs as they stand after it.</summary>
	static Dictionary<string, object> DrawReply(GamePlayer p, GameItem used, List<object> items, List<object> heroes) => new Dictionary<string, object>
	{
		["used_item"] = Item(used), ["is_present_box"] = 0, ["got_bonus"] = 0, ["items"] = items, ["heroes"] = heroes, ["packs"] = GachaPacks(p), ["daily_count"] = 0, ["gachaFreePremiumTs"] = NoFreePremiumDraw,
	};

	/// <summary>The time of the paid page's next free draw, none here: negative, which the page's free label (GachaPageBase) leaves as it is (a guess).</summary>
	const long NoFreePremiumDraw = -1;

	/// <summary>The gacha ticket (ItemDef.GACHA_TICKET, id 1): the hero gacha's second way to pay, one a draw, used while the player holds one.</summary>
	public const int GachaTicket = 10;

	/// <summary>The free gacha's pack id and what one draw costs in free gacha points; a draw gives this item (a hero wanted poster).</summary>
	public const int FreeGachaId = 3, FreeGachaCost = 10;
	public static readonly GameItem FreeGachaPrize = new GameItem { Category = 18, Id = 10, Num = 1 };

	/// <summary>The free gacha (gacha_type Normal, on the free page): one draw a press for free gacha points, shown by the free reveal.</summary>
	static Dictionary<string, object> FreePack() => new Dictionary<string, object>
	{
		["id"] = FreeGachaId, ["name"] = "free gacha", ["num"] = 1, ["message"] = "", ["term_message"] = "", ["gacha_type"] = 2, ["direction_type"] = 0, ["has_matome"] = 0,
		["state_1"] = new Dictionary<string, object> { ["point_type"] = 2, ["item_category"] = 26, ["multi_num"] = 1, ["point"] = FreeGachaCost, ["discounted_point"] = FreeGachaCost },
		["state_2"] = new Dictionary<string, object> { ["point_type"] = 0, ["item_category"] = 0 },
		["lineup_list"] = new List<object>(), ["explanation"] = "", ["probability"] = "", ["banner"] = new Dictionary<string, object> { ["banner_type"] = 0 },
	};

	/// <summary>A free draw: the free prize for its free gacha points.</summary>
	string DrawFree(GamePlayer p)
	{
		if (p.FreeGachaPoint < FreeGachaCost) return Fail(LessItem, "not enough free gacha points");
		p.FreeGachaPoint -= FreeGachaCost;
		p.AddItem(FreeGachaPrize.Category, FreeGachaPrize.Id, FreeGachaPrize.Num);
		return Ok(DrawReply(p, new GameItem { Category = 26, Id = 0, Num = FreeGachaCost }, new List<object> { Item(FreeGachaPrize) }, new List<object>()));
	}

	/// <summary>The box gacha: one draw a press for CP, on the paid page; its box is filled again for free once a prize is drawn.</summary>
	static Dictionary<string, object> BoxPack(GamePlayer p) => new Dictionary<string, object>
	{
		["id"] = BoxGachaId, ["name"] = "hero box", ["num"] = 1, ["message"] = "", ["term_message"] = "", ["gacha_type"] = 7, ["direction_type"] = 1, ["has_matome"] = 0,
		["state_1"] = new Dictionary<string, object> { ["point_type"] = 3, ["item_category"] = 3, ["multi_num"] = 1, ["point"] = GachaCost, ["discounted_point"] = GachaCost },
		["state_2"] = new Dictionary<string, object> { ["point_type"] = 0, ["item_category"] = 0 },
		["lineup_list"] = BoxLineup(p.BoxDrawn), ["explanation"] = "", ["probability"] = "", ["banner"] = new Dictionary<string, object> { ["banner_type"] = 0 }, ["box_gacha"] = Box(p.BoxDrawn),
	};

	static Dictionary<string, object> Box(int drawn) => new Dictionary<string, object>
	{
		["left_num"] = BoxHeroes.Length - drawn, ["message"] = "", ["webview_url"] = "", ["sub_boxes"] = new[] { new Dictionary<string, object> { ["name"] = "heroes", ["priority"] = 1 } },
		["reset_state"] = new Dictionary<string, object> { ["enable"] = drawn > 0 ? 1 : 0, ["item_category"] = 0, ["item_id"] = 0, ["item_num"] = 0 },
	};

	static List<object> BoxLineup(int drawn) => BoxHeroes.Select((hero, i) => (object)new Dictionary<string, object>
	{
		["uniq_id"] = i + 1, ["is_pickup"] = 0, ["is_semi_pickup"] = 0, ["num_max"] = 1, ["num_crnt"] = i < drawn ? 0 : 1, ["sub_box_index"] = 0,
		["hero_data"] = new Dictionary<string, object> { ["hero_id"] = hero, ["rarity"] = 1, ["level"] = 1, ["atk"] = 0, ["hp"] = 0, ["cannon_skill"] = 0, ["cannon_interval"] = 0 },
	}).ToList();

	/// <summary>A box draw: the next hero of the box for its CP; an empty box is refused.</summary>
	string DrawBox(GamePlayer p)
	{
		if (p.BoxDrawn >= BoxHeroes.Length) return Fail(GachaBoxEmpty, "the box is empty");
		if (!PayCp(p, GachaCost)) return Fail(LessCp, "not enough CP");
		var hero = Hero(p, BoxHeroes[p.BoxDrawn++], 1, 1);
		p.Heroes.Add(hero);
		return Ok(DrawReply(p, new GameItem { Category = 1, Id = 0, Num = GachaCost }, new List<object>(), new List<object> { hero }));
	}

	// shop_type of the point shops (ScoutMain.ShopType).
	const int DecoPointShop = 1, GaShop = 2;

	sealed class PointShopSlot
	{
		public int Index, Price;
		public GameItem Item;
		public bool Bought;
	}

	readonly Dictionary<(GamePlayer, int), List<PointShopSlot>> pointShops = new Dictionary<(GamePlayer, int), List<PointShopSlot>>();

	/// <summary>A point shop's lineup for the player: stamina potions, one and five, for points.</summary>
	List<PointShopSlot> PointShop(GamePlayer p, int shop)
	{
		if (!pointShops.TryGetValue((p, shop), out var lineup))
			pointShops[(p, shop)] = lineup = new List<PointShopSlot>
			{
				new PointShopSlot { Index = 0, Price = 100, Item = new GameItem { Category = ItemStaminaPotion, Id = 0, Num = 1 } },
				new PointShopSlot { Index = 1, Price = 400, Item = new GameItem { Category = ItemStaminaPotion, Id = 0, Num = 5 } },
			};
		return lineup;
	}

	static Dictionary<string, object> PointShopEntry(PointShopSlot s) => new Dictionary<string, object>
	{
		["index"] = s.Index, ["lineup_id"] = s.Bought ? -1 : s.Index + 1, ["item_type"] = s.Item.Category, ["item_id"] = s.Item.Id, ["item_num"] = s.Item.Num, ["price"] = s.Price,
	};

	/// <summary>A point shop's card bought for the points it costs; one bought already, or more than the points held, is refused.</summary>
	string BuyWithPoints(Dictionary<string, string> form, GamePlayer p, int shop, ref int points)
	{
		var slot = PointShop(p, shop).FirstOrDefault(s => s.Index == Int(form, "index", -1));
		if (slot == null || slot.Bought) return Fail(DataNotExist, "no such item on sale");
		if (points < slot.Price) return Fail(LessItem, "not enough points");
		points -= slot.Price;
		slot.Bought = true;
		Give(p, slot.Item);
		return Ok();
	}
}
