// Stand-in for the game server, the home port's routes: the landmarks (their builds,
// finished at once or cancelled), the producers and their collection, the refills bought with
// gems and the dockyard's lineup. Times of the home port are Unix milliseconds, as the client's
// TimeUtil reads them.
using System.Globalization;

namespace Servers;

public sealed partial class StandInServer
{
	/// <summary>The gold a landmark's next level costs and the seconds it builds.</summary>
	public static int LandmarkGold(int level) => 500 * (level + 1);
	public static long LandmarkBuildMsec(int level) => 60_000L * (level + 1);
	public const int LandmarkMaxLevel = 5;
	/// <summary>The transform landmark's type (GameDefine.LandmarkType) and the job change area it opens the chart of.</summary>
	const int LandmarkTransform = 1, AreaJobChangeVortex = 101;
	/// <summary>Gems that refill stamina or the PvP cost (the shop products of category 19 and 25), and what a dockyard reset costs.</summary>
	public const int StaminaRefillCp = 30;
	public const int StaminaRecoverySec = 300;
	public const int DockyardResetCp = 20;
	public const int DockyardPointPerDrawing = 10;
	/// <summary>The gold in a treasure box, and the travel points of the travel event's next reward.</summary>
	public const int TreasureGold = 300;
	public const int TravelRewardPoint = 100;
	const long HourMsec = 3_600_000L;
	// The campaign types (CampaignTypeDef) that multiply a collection and lower the dockyard's purchases and reset.
	const int CampaignResourceShipRate = 6;

	public sealed class HomeLandmark
	{
		public long Id;
		public int LandmarkId;
		public int Type;
		public int Level = 1;
		public bool IsBuilding;
		public long Start;
		public long End;
	}

	/// <summary>A producer: full (Max) at MaxTime, filling at PerHour before that.</summary>
	public sealed class HomeProduct
	{
		public long Id;
		public int Type;
		public int Max;
		public int PerHour;
		public long MaxTime;
		/// <summary>When a collection was last taken in (or the producer made): the client may collect more than once in between.</summary>
		public long Collected = NowMsec();

		public int Value(long now) => now >= MaxTime ? Max : Math.Max(0, Max - (int)((PerHour * (MaxTime - now) + HourMsec - 1) / HourMsec));
	}

	public sealed class DockyardSlot
	{
		public int Index;
		public int Category;
		public int ItemId;
		public int Num;
		public int Price;
		public bool Sold;
	}

	/// <summary>The home port of a player.</summary>
	public sealed partial class GamePlayer
	{
		/// <summary>The best medal points (0 to 3) of each quest the player has ended, as its battles' ends sent them.</summary>
		public readonly Dictionary<int, int> BestPoints = new Dictionary<int, int>();
	}

	public sealed class HomePort
	{
		// Types as GameDefine.LandmarkType: the gold ship, the food ship, the coin ship, the dockyard.
		public readonly List<HomeLandmark> Landmarks = new List<HomeLandmark>
		{
			new HomeLandmark { Id = 1, LandmarkId = 11, Type = 4 },
			new HomeLandmark { Id = 2, LandmarkId = 12, Type = 5 },
			new HomeLandmark { Id = 3, LandmarkId = 13, Type = 6 },
			new HomeLandmark { Id = 4, LandmarkId = 14, Type = 8 },
		};
		// Types as RESOURCE_TYPE: gold, food, the coin ship's gems.
		public readonly List<HomeProduct> Products = new List<HomeProduct>
		{
			new HomeProduct { Id = 1, Type = 0, Max = 1000, PerHour = 600, MaxTime = NowMsec() },
			new HomeProduct { Id = 2, Type = 1, Max = 1000, PerHour = 600, MaxTime = NowMsec() },
			new HomeProduct { Id = 3, Type = 3, Max = 10, PerHour = 1, MaxTime = NowMsec() },
		};
		public readonly List<int> Areas = new List<int> { 1 };
		public int ExpeditionResets = 1;
		public int TravelPoint;
		public int DockyardPoint = 100;
		public int StaminaMax = 30;
		/// <summary>When stamina is full again: it recovers one point every StaminaRecoverySec.</summary>
		public long StaminaMaxTime = NowMsec() + 20 * StaminaRecoverySec * 1000L;
		public int Stamina
		{
			get => StaminaMax - (int)((Math.Max(0, StaminaMaxTime - NowMsec()) + StaminaRecoverySec * 1000L - 1) / (StaminaRecoverySec * 1000L));
			set => StaminaMaxTime = NowMsec() + (long)(StaminaMax - value) * StaminaRecoverySec * 1000L;
		}
		public int DockyardResets;
		public readonly List<DockyardSlot> Lineup = NewLineup(0);
		/// <summary>When the lineup is renewed by itself (hourly, a guess), as its reply says.</summary>
		public long LineupRefresh = NowMsec() + HourMsec;

		public HomeLandmark Landmark(long id) => Landmarks.FirstOrDefault(l => l.Id == id);

		/// <summary>A build whose time has run out is done: the landmark is at its next level.</summary>
		public void FinishBuilds(long now)
		{
			foreach (var landmark in Landmarks.Where(l => l.IsBuilding && l.End <= now))
			{
				landmark.IsBuilding = false;
				landmark.Level++;
			}
		}
	}

	static List<DockyardSlot> NewLineup(int draw) => Enumerable.Range(0, 4).Select(i => new DockyardSlot
	{
		// Blueprints (17), which a dockyard card sells as ships are sold, the draw turning which ship's blueprint is offered.
		Index = i, Category = 17, ItemId = 1 + (i + draw) % 5, Num = 1 + i, Price = 10 * (i + 1),
	}).ToList();

	static long NowMsec() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

	static List<object> HomeLandmarks(GamePlayer p) => p.Home.Landmarks.Select(Landmark).ToList();

	/// <summary>A won quest's ships (win_ship_list: a new ship row each) and landmark (win_landmark: a new landmark of the home
	/// port, of its landmarkList row's type, at level 1) go to the player and into the quest's result. The transform
	/// landmark's icon opens the vortex chart (SimBuilding), which draws the areas held only: with it comes the job change
	/// area (GameDef.AREA_ID_JOBCHANGE_VORTEX).</summary>
	void GiveShipsAndLandmark(GamePlayer p, int questId, Dictionary<string, object> result)
	{
		var quest = QuestRow(questId);
		var ships = quest["win_ship_list"]?.AsArray().Select(id => (int)id).ToList() ?? new List<int>();
		foreach (int ship in ships) Give(p, new GameItem { Category = 4, Id = ship, Num = 1 });
		int landmark = (int?)quest["win_landmark"] ?? 0;
		if (landmark != 0)
		{
			int type = (int)BaseList("landmarkList").First(l => (int)l["id"] == landmark)["type"];
			p.Home.Landmarks.Add(new HomeLandmark { Id = p.Home.Landmarks.Max(l => l.Id) + 1, LandmarkId = landmark, Type = type });
			if (type == LandmarkTransform && !p.Home.Areas.Contains(AreaJobChangeVortex)) p.Home.Areas.Add(AreaJobChangeVortex);
		}
		result["win_ship_list"] = ships;
		result["win_landmark"] = landmark;
	}

	static List<object> HomeProducts(GamePlayer p)
	{
		long now = NowMsec();
		return p.Home.Products.Select(product => (object)new Dictionary<string, object>
		{
			["user_product_id"] = product.Id, ["type"] = product.Type, ["max"] = product.Max, ["max_time"] = product.MaxTime,
			["value"] = product.Value(now), ["per_hour"] = product.PerHour,
		}).ToList();
	}

	static object Landmark(HomeLandmark l) => new Dictionary<string, object>
	{
		["user_landmark_id"] = l.Id, ["is_building"] = l.IsBuilding ? 1 : 0, ["level"] = l.Level, ["landmark_id"] = l.LandmarkId,
		["last_build_start_time"] = l.Start, ["last_build_end_time"] = l.End, ["type"] = l.Type,
	};

	// Paid in dockyard points (resource_type as the client's Scout.ReqResource: 7).
	static List<object> Lineup(GamePlayer p) => p.Home.Lineup.Select(s => (object)new Dictionary<string, object>
	{
		["index"] = s.Index, ["lineup_id"] = s.Sold ? -1 : s.Index + 1, ["item_type"] = s.Category, ["param_id"] = s.ItemId,
		["num"] = s.Num, ["level"] = 0, ["price"] = s.Price, ["group_id"] = 0, ["resource_type"] = ResourceDockyardPoint, ["dockyard_category_type"] = 0,
	}).ToList();

	void AddHomeRoutes()
	{
		// Landmarks: a build starts for the next level's gold, ends by itself, at once for gems, or
		// is cancelled for half its gold back.
		Game("game/GetUserLandmark.do", true, (form, p) =>
		{
			p.Home.FinishBuilds(NowMsec());
			var landmark = p.Home.Landmark(Long(form, "user_landmark_id"));
			if (landmark == null) return Fail(DataNotExist, "no such landmark");
			// No player data along: the client raises the level of a build done itself.
			replyPlayer = null;
			return Ok(new() { ["landmarks"] = new[] { Landmark(landmark) } });
		});
		Game("game/UpgradeUserLandmark.do", true, (form, p) =>
		{
			long now = NowMsec();
			p.Home.FinishBuilds(now);
			var landmark = p.Home.Landmark(Long(form, "user_landmark_id"));
			if (landmark == null) return Fail(DataNotExist, "no such landmark");
			if (landmark.IsBuilding || landmark.Level >= LandmarkMaxLevel) return Fail(IllegalArgument, "landmark cannot be upgraded now");
			if (p.Gold < LandmarkGold(landmark.Level)) return Fail(IllegalArgument, "not enough gold");
			p.Gold -= LandmarkGold(landmark.Level);
			landmark.IsBuilding = true;
			landmark.Start = now;
			landmark.End = now + LandmarkBuildMsec(landmark.Level);
			return Ok();
		});
		Game("game/ImmediateBuildUserLandmark.do", true, (form, p) =>
		{
			var landmark = p.Home.Landmark(Long(form, "user_landmark_id"));
			if (landmark == null || !landmark.IsBuilding) return Fail(DataNotExist, "no build of that landmark");
			int cp = Math.Max(0, Int(form, "cp"));
			if (!PayCp(p, cp)) return Fail(LessCp, "not enough cp");
			landmark.IsBuilding = false;
			landmark.Level++;
			landmark.End = NowMsec();
			// The reply's player data holds no landmarks: the client raises the level itself.
			var userData = UserData(p);
			AddArenaUserData(p, userData);
			userData.Remove("landmarks");
			return Ok(new() { ["user_data"] = userData });
		});
		Game("game/CancelUserLandmark.do", true, (form, p) =>
		{
			var landmark = p.Home.Landmark(Long(form, "user_landmark_id"));
			if (landmark == null || !landmark.IsBuilding) return Fail(DataNotExist, "no build of that landmark");
			landmark.IsBuilding = false;
			p.Gold += LandmarkGold(landmark.Level) / 2;
			return Ok();
		});

		// Producers: what the client collected goes to the player, never more than has built up,
		// times the rate (param1) of the resource ship campaign it names while that runs.
		Game("game/CollectResources.do", true, (form, p) =>
		{
			var ids = Longs(form, "user_product_ids");
			var values = Longs(form, "values");
			if (ids.Count != values.Count) return Fail(IllegalArgument, "ids and values differ in count");
			long now = NowMsec();
			var campaign = p.Campaigns.FirstOrDefault(c => Convert.ToInt32(c["campaign_id"]) == Int(form, "campaign_id") && Convert.ToInt32(c["type"]) == CampaignResourceShipRate
				&& Convert.ToInt64(c["start"]) <= now && now < Convert.ToInt64(c["end"]));
			int rate = campaign == null ? 1 : Convert.ToInt32(campaign["param1"]);
			for (int i = 0; i < ids.Count; i++)
			{
				var product = p.Home.Products.FirstOrDefault(x => x.Id == ids[i]);
				if (product == null) return Fail(DataNotExist, "no such product");
				int have = product.Value(now);
				// At most what it held when last taken in and has built since: the client's taps in between take what refilled.
				long built = product.Value(product.Collected) + product.PerHour * (now - product.Collected) / HourMsec;
				int taken = (int)Math.Clamp(values[i], 0, Math.Max(have, built));
				if (product.Type == 0) p.Gold += taken * rate;
				else if (product.Type == 1) p.Food += taken * rate;
				else p.CpFree += taken * rate;
				int left = Math.Max(0, have - taken);
				product.Collected = now;
				product.MaxTime = now + (long)(product.Max - left) * HourMsec / Math.Max(1, product.PerHour);
			}
			return Ok();
		});

		// A refill bought with gems: the stamina product, the PvP cost's (product 3) or the grand arena cost's (product 4),
		// at the price of its discount campaign running (CampaignTypeDef 9, 10, 26).
		Game("game/PurchaseProduct.do", true, (form, p) =>
		{
			int cp = CampaignCost(p, StaminaRefillCp, Int(form, "product_id") == 3 ? 10 : Int(form, "product_id") == 4 ? 26 : 9);
			if (!PayCp(p, cp)) return Fail(LessCp, "not enough cp");
			if (Int(form, "product_id") == 3) ArenaOf(p).PvPCost = PvPCostMax;
			else if (Int(form, "product_id") == 4) ArenaOf(p).GACost = GACostMax;
			else p.Home.Stamina = p.Home.StaminaMax;
			return Ok();
		});

		// The map: a sea area opened (and its quests that wait for none), a treasure box opened (its quest
		// done), the expedition started over, a special quest opened, the travel event's standing.
		Game("game/OpenArea.do", true, (form, p) =>
		{
			int area = Int(form, "area_id");
			if (area <= 0) return Fail(IllegalArgument, "area_id");
			if (!p.Home.Areas.Contains(area)) p.Home.Areas.Add(area);
			OpenAreaQuests(p, area);
			return Ok();
		});
		Game("game/OpenTreasureBox.do", true, (form, p) =>
		{
			int quest = Int(form, "quest_id");
			if (!p.AcceptedQuests.Remove(quest)) return Fail(DataNotExist, "quest not accepted");
			p.ClearedQuests.Add(quest);
			p.Gold += TreasureGold;
			return Ok(new() { ["result"] = QuestResult(TreasureGold, 0, 0) });
		});
		Game("game/ResetUserExpedition.do", true, (form, p) =>
		{
			if (p.Home.ExpeditionResets <= 0) return Fail(IllegalArgument, "no reset left");
			p.Home.ExpeditionResets--;
			// The expedition starts over: its quests won (quest type 9, GameDef.QUEST_EXPEDITION) are to play again.
			foreach (int quest in p.ClearedQuests.Where(q => (int?)QuestRow(q)?["type"] == 9).ToList())
			{
				p.ClearedQuests.Remove(quest);
				if (!p.AcceptedQuests.Contains(quest)) p.AcceptedQuests.Add(quest);
			}
			return Ok();
		});
		Game("game/OpenSpecialQuest.do", true, (form, p) =>
		{
			int quest = Int(form, "sp_quest_id");
			if (QuestRow(quest) == null) return Fail(DataNotExist, "no such quest");
			if (!p.AcceptedQuests.Contains(quest) && !p.ClearedQuests.Contains(quest)) p.AcceptedQuests.Add(quest);
			return Ok(new() { ["quest_id"] = quest });
		});
		Game("game/GetUserTravelEventData.do", true, (form, p) => Ok(new()
		{
			["is_info_enable"] = 1, ["my_point"] = p.Home.TravelPoint, ["my_rank"] = -1,
			["next_reward"] = new Dictionary<string, object> { ["item_category"] = 1, ["item_id"] = 0, ["item_num"] = 100, ["remain_point"] = Math.Max(0, TravelRewardPoint - p.Home.TravelPoint) },
		}));

		// The dockyard: its lineup bought with dockyard points, reset for gems, at the price of their campaigns running.
		Game("game/GetDockyardLineup.do", true, (form, p) =>
		{
			// Past its renewal time the lineup is drawn anew, as a reset draws it.
			bool renewed = NowMsec() >= p.Home.LineupRefresh;
			if (renewed)
			{
				p.Home.LineupRefresh = NowMsec() + HourMsec;
				p.Home.Lineup.Clear();
				p.Home.Lineup.AddRange(NewLineup(++p.Home.DockyardResets));
			}
			return Ok(new()
			{
				["dockyard_items"] = Lineup(p), ["premium_items"] = new List<object>(), ["refresh_unix_time"] = p.Home.LineupRefresh / 1000,
				["reset_cp"] = DockyardResetCp, ["dockyard_point"] = p.Home.DockyardPoint, ["is_renewed"] = renewed ? 1 : 0,
			});
		});
		Game("game/PurchaseDockyardItem.do", true, (form, p) =>
		{
			var slot = p.Home.Lineup.FirstOrDefault(s => s.Index == Int(form, "index", -1));
			if (slot == null || slot.Sold) return Fail(DataNotExist, "no such lineup item");
			int price = CampaignCost(p, slot.Price, CampaignDockyard);
			if (p.Home.DockyardPoint < price) return Fail(LessItem, "not enough dockyard points");
			p.Home.DockyardPoint -= price;
			slot.Sold = true;
			p.AddItem(slot.Category, slot.ItemId, slot.Num);
			return Ok(new() { ["dockyard_point"] = p.Home.DockyardPoint });
		});
		// Blueprints of a ship exchanged for dockyard points.
		Game("game/ExchageDockyardPoint.do", true, (form, p) =>
		{
			int drawing = Int(form, "drawing_id");
			int num = Int(form, "num");
			if (num <= 0 || p.ItemNum(17, drawing) < num) return Fail(LessItem, "not enough blueprints");
			p.AddItem(17, drawing, -num);
			p.Home.DockyardPoint += DockyardPointPerDrawing * num;
			// The reply's player data holds no items: the client lowers the blueprint's count itself.
			var userData = UserData(p);
			AddArenaUserData(p, userData);
			userData.Remove("items");
			return Ok(new() { ["user_data"] = userData });
		});
		Game("game/ResetUserDockyardLineup.do", true, (form, p) =>
		{
			int cost = CampaignCost(p, DockyardResetCp, CampaignDockyardReset);
			if (!PayCp(p, cost)) return Fail(LessCp, "not enough cp");
			p.Home.DockyardResets++;
			p.Home.Lineup.Clear();
			p.Home.Lineup.AddRange(NewLineup(p.Home.DockyardResets));
			return Ok(new() { ["dockyard_items"] = Lineup(p), ["reset_cp"] = DockyardResetCp });
		});
	}
}
