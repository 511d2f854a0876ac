using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using LitJson;
using net.caldeZa.sellaLin;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>The home port's landmarks, resources, stamina, dockyard; map and quest rules.</summary>
	[Collection("Host")]
	public class Part05HomeTests
	{
		const string GameBase = "https://sim-server.example/socialsv/";

		public Part05HomeTests()
		{
			_ = TestServers.Server;
			Host.Reset();
			NetworkContext.rootURL = GameBase;
			NetworkContext.commonURL = GameBase;
		}

		static (bool success, ServerWebResponse response) Run(ServerWebRequestFunctions funcs)
		{
			bool? success = null;
			ServerWebResponse response = null;
			new ConnectBase().Request(funcs, (ok, r) => { success = ok; response = r; }, false, true, r => true, null);
			Wait(() => success != null);
			return (success.Value, response);
		}

		static void Wait(Func<bool> done)
		{
			var clock = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "no answer");
				Host.Frame();
				Thread.Sleep(1);
			}
		}

		/// <summary>A game account logged in on the game server, its data taken in as the game does.</summary>
		static Servers.StandInServer.GamePlayer Login(string deviceId)
		{
			DraritixServerRequest.RequestRegisterDeviceId(DraritixServerRequest.StageType.Production, deviceId, "WP", "uuid-" + deviceId, "EN", 2,
				"{\"deviceId\":\"" + deviceId + "\",\"platform\":\"Android\",\"device\":\"TestPhone\"}", out string answer, out _);
			string account = (string)JsonMapper.ToObject(answer)["game_account"];
			Assert.True(Run(GameLoginGameAccountRequest.Create(account, "uuid-" + deviceId, "", "EN", "Android", "TestPhone", "", 2, "", "", 0, "")).success);
			Refresh();
			return TestServers.Server.PlayersByAccount[account];
		}

		static void Refresh()
		{
			var data = Run(GameGetUserDataRequest.Create());
			Assert.True(data.success);
			UserDataManager.SetUserData(data.response.user_data, true);
			TimeManager.ServerTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		[Fact]
		public void TheHomePortPlacesTheLandmarksFromThePlayersData()
		{
			var player = TestBoot.IntoHomePort();
			Assert.Equal(player.Home.Landmarks.Select(l => l.Id).OrderBy(i => i), SimBuildingManager.m_sim_building.Select(b => b.m_landmark_user_id));
			// The ship of the dock is not on the sea; once placed, the home port shows it where it was left.
			Assert.Empty(FleetSetManager.SimShipList);
			player.Ships.Single()["placement_id"] = 1;
			player.Ships.Single()["pos_x"] = 16.0;
			// As the user data the home port asks for on the way in holds it (not asked for while a tutorial runs).
			UserDataManager.Ships.Values.Single().placement_id = 1;
			UserDataManager.Ships.Values.Single().pos_x = 16f;
			SimMain left = SimMain.GetSimMain();
			SceneManager.ChangeScene("sim", SceneManager.Type.Object, true);
			TestBoot.RunUntil(seen => SimMain.GetSimMain() != left && SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 600);
			SimShip ship = Assert.Single(FleetSetManager.SimShipList);
			Assert.Equal((long)player.Ships.Single()["key"], ship.m_user_ship_id);
			Assert.Equal(16f, ship.transform.position.x);
			// Tapped there (the camera before it: the test's own call), it is the fleet's selected ship.
			Camera camera = SimMain.GetSimMain().GetCamera.m_camera;
			camera.transform.position = new Vector3(16f, 0f, -20f);
			UICamera.lastTouchPosition = camera.WorldToScreenPoint(ship.transform.position);
			UICamera.Notify(null, "OnClick", null);
			Assert.Same(ship, SimMain.GetSimMain().GetFleetSetManager.m_selected_sim_ship);
		}

		static void Tap(GameObject button) => button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

		// A hub's icon (its treasure box's) tapped as a player taps it: shown, not switched off by
		// MapHubContainer.UpdatePosition as off the map camera's view.
		internal static void TapHub(MapBase chart, int area, int hub, bool treasure = false)
		{
			MapHubContainer icon = chart.GetHubIconObject(area, hub).GetComponent<MapHubContainer>();
			GameObject button = treasure ? icon.m_map_tresure_button.gameObject : icon.m_icon_button_object;
			Assert.True(button.activeInHierarchy, "hub " + area + "/" + hub + " is hidden");
			Tap(button);
		}

		// Taps the accept button of the dialog now open.
		static void Accept()
		{
			DialogBase dialog = null;
			TestBoot.RunUntil(seen => (dialog = UnityEngine.Object.FindObjectsOfType<DialogBase>().FirstOrDefault()) != null, 300);
			Assert.NotNull(dialog);
			var detail = new[] { dialog.m_noYes, dialog.m_yesNo, dialog.m_confirm, dialog.m_system }.First(d => d != null && d.m_btn_accept != null && d.m_btn_accept.onClick != null);
			Tap(detail.m_btn_accept.gameObject);
		}

		/// <summary>The selected landmark's buttons: upgraded, finished at once for gems, upgraded again and cancelled.</summary>
		[Fact]
		public void ALandmarkIsUpgradedFinishedAtOnceAndCancelledFromItsButtons()
		{
			var player = TestBoot.IntoHomePort();
			SimBuilding gold_ship = SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)GameDefine.LandmarkType.ResourceGold);
			var landmark = player.Home.Landmark(gold_ship.m_landmark_user_id);
			SimBuildingSetUI buttons = SimMain.GetSimMain().GetSimUI.m_building_set_ui;
			long gold = player.Gold;

			// Tapped on the home port where it stands, as NGUI hands on a tap that hits no widget (the
			// test's own calls: the host stands the landmarks all at one place, so the gold ship is put
			// off the others, and the camera before it).
			gold_ship.transform.parent.position = new Vector3(40f, 0f, 0f);
			Camera camera = SimMain.GetSimMain().GetCamera.m_camera;
			camera.transform.position = new Vector3(40f, 0f, -20f);
			UICamera.lastTouchPosition = camera.WorldToScreenPoint(gold_ship.transform.position);
			UICamera.Notify(null, "OnClick", null);
			// Another landmark tapped between: the gold ship, tapped again, is selected again.
			SimBuildingManager.m_sim_building.First(b => b != gold_ship).OnTapEvent();
			UICamera.Notify(null, "OnClick", null);
			Assert.True(buttons.ActionButton.activeSelf);
			Tap(buttons.ActionButton);
			TestBoot.RunUntil(seen => gold_ship.m_build_time > 0, 300);
			Assert.True(landmark.IsBuilding);
			Assert.Equal(gold - Servers.StandInServer.LandmarkGold(1), player.Gold);
			Assert.True(buttons.m_immediate_button.activeSelf);
			Assert.Contains("Lv 1", buttons.m_info_label.text);

			// The gold ship's load collected first stays, on the screen and on the server.
			LandmarkIcon(GameDefine.LandmarkType.ResourceGold).icon.SendMessage("OnClick");
			int shown = UserDataManager.Param.gold;
			gold_ship.OnTapEvent();
			// Its info button shows its level and time left, until the build is done.
			Tap(buttons.InfoButton1);
			Assert.True(buttons.m_info_label.gameObject.activeSelf);
			// Just over a minute left: the dialog's price, a gem, is what the server spends.
			int cp = player.Cp;
			gold_ship.m_build_time = 60.5f;
			Tap(buttons.m_immediate_button);
			Assert.EndsWith(">1", UnityEngine.Object.FindObjectsOfType<DialogBase>().Single().m_confirm.m_lbl_accept.text);
			Accept();
			TestBoot.RunUntil(seen => UserDataManager.Landmarks[landmark.Id].level == 2, 300);
			Assert.Equal(2, landmark.Level);
			Assert.Equal(cp - 1, player.Cp);
			Assert.Equal(shown, UserDataManager.Param.gold);
			Assert.Equal(shown, player.Gold);
			Assert.False(buttons.m_info_label.gameObject.activeSelf);
			// The reply's player data keeps the PvP cost.
			Assert.Equal(Servers.StandInServer.PvPCostMax, UserDataManager.Param.pvp_cost_max);

			gold_ship.OnTapEvent();
			Tap(buttons.ActionButton);
			TestBoot.RunUntil(seen => gold_ship.m_build_time > 0, 300);
			long before_cancel = player.Gold;
			Tap(buttons.m_cancel_button);
			Accept();
			TestBoot.RunUntil(seen => !landmark.IsBuilding, 300);
			Assert.Equal(before_cancel + Servers.StandInServer.LandmarkGold(2) / 2, player.Gold);
			Assert.Equal(0, UserDataManager.Landmarks[landmark.Id].is_building);
		}

		/// <summary>The food ship's build, left to run out: it ends one level up, on the screen as on the server.</summary>
		[Fact]
		public void ALandmarksBuildThatRunsOutEndsOneLevelUp()
		{
			var player = TestBoot.IntoHomePort();
			SimBuilding food_ship = SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)GameDefine.LandmarkType.ResourceMagic);
			var landmark = player.Home.Landmark(food_ship.m_landmark_user_id);
			food_ship.OnTapEvent();
			Tap(SimMain.GetSimMain().GetSimUI.m_building_set_ui.ActionButton);
			TestBoot.RunUntil(seen => food_ship.m_build_time > 0, 300);
			// The build's time runs out, on the server and on the building's clock.
			landmark.End = food_ship.m_last_build_end_time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1;
			TestBoot.RunUntil(seen => UserDataManager.Landmarks[landmark.Id].is_building == 0, 600);
			Assert.Equal(2, landmark.Level);
			Assert.Equal(2, UserDataManager.Landmarks[landmark.Id].level);
		}

		/// <summary>The gold ship's build, run out while the player was away, just after its load was collected: on the way back
		/// it ends one level up, and the ship, out at sea, cannot be tapped.</summary>
		[Fact]
		public void AGoldShipOutAtSeaStaysOutOfReachWhenItsBuildEnds()
		{
			var player = TestBoot.IntoHomePort();
			var (gold_ship, icon) = LandmarkIcon(GameDefine.LandmarkType.ResourceGold);
			var landmark = player.Home.Landmark(gold_ship.m_landmark_user_id);
			gold_ship.OnTapEvent();
			Tap(SimMain.GetSimMain().GetSimUI.m_building_set_ui.ActionButton);
			TestBoot.RunUntil(seen => gold_ship.m_build_time > 0, 300);
			icon.SendMessage("OnClick");
			// The test's own call: the build has run out on the server.
			landmark.End = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1;
			SimMain left = SimMain.GetSimMain();
			SimMain.ChangeSceneFromSim("sim", SceneManager.Type.Object, true);
			TestBoot.RunUntil(seen => SimMain.GetSimMain() != left && SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted()
				&& UserDataManager.Landmarks[landmark.Id].level == 2, 600);
			Host.Frame();
			Assert.Equal(2, landmark.Level);
			Assert.False(SimBuildingManager.m_sim_building.Single(b => b.m_landmark_user_id == landmark.Id).GetComponent<Collider>().enabled);
		}

		// The home port's landmark of that type, and its icon once it is up.
		static (SimBuilding building, SimIcon icon) LandmarkIcon(GameDefine.LandmarkType type)
		{
			SimBuilding building = SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)type);
			SimIcon icon = null;
			TestBoot.RunUntil(seen => (icon = UnityEngine.Object.FindObjectsOfType<SimIcon>().FirstOrDefault(i => i.m_target == building.gameObject)) != null, 600);
			Assert.NotNull(icon);
			return (building, icon);
		}

		/// <summary>The gold ship's icon shows what it holds; a tap takes it in, and once it has come back with more, a second
		/// tap; leaving the home port sends both.</summary>
		[Fact]
		public void ProductionIsCollectedByTappingTheGoldShipAndSentWhenTheHomePortIsLeft()
		{
			var player = TestBoot.IntoHomePort();
			// The test's own call: the gold ship refills in a tenth of a second, on the server and as the client has it.
			player.Home.Products[0].PerHour = UserDataManager.Products[(int)RESOURCE_TYPE.GOLD].per_hour = 36_000_000;
			var (gold_ship, icon) = LandmarkIcon(GameDefine.LandmarkType.ResourceGold);
			long server_gold = player.Gold;
			int gold = UserDataManager.Param.gold;
			int held = SimFunc.UpdateUserResource((int)RESOURCE_TYPE.GOLD);
			Assert.True(held > 0);

			icon.SendMessage("OnClick");
			Assert.Equal(gold + held, UserDataManager.Param.gold);
			SimIcon first = icon;
			TestBoot.RunUntil(seen => (icon = UnityEngine.Object.FindObjectsOfType<SimIcon>().FirstOrDefault(i => i.m_target == gold_ship.gameObject)) != null && icon != first, 600);
			icon.SendMessage("OnClick");
			int shown = UserDataManager.Param.gold;
			Assert.True(shown > gold + held);
			SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)GameDefine.LandmarkType.Dockyard).OnIconTapEvent();
			Assert.Contains("dockyard", TestBoot.RunUntil(seen => seen.Contains("dockyard") && SceneManager.IsDone && player.Gold != server_gold, 600));
			Assert.Equal(server_gold - gold + shown, player.Gold);
		}

		// The test's own call: a campaign of that type (its param1 given) runs for an hour yet, on the server and in the
		// data the client holds (the caller clears the server's in the end); param2: the map series of an area bound one.
		static void RunCampaign(Servers.StandInServer.GamePlayer player, CampaignTypeDef type, int param1, int param2 = 0)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			player.Campaigns.Add(new System.Collections.Generic.Dictionary<string, object>
			{
				["campaign_id"] = 500 + (int)type, ["type"] = (int)type, ["start"] = now - 3600000, ["end"] = now + 3600000, ["param1"] = param1, ["param2"] = param2,
			});
			UserDataManager.Campaign.Add(new SvCampaignData { campaign_id = 500 + (int)type, type = (int)type, start = now - 3600000, end = now + 3600000, param1 = param1, param2 = param2 });
		}

		/// <summary>While the resource ship campaign runs, the gold ship's tap gives its rate times what it holds, on the
		/// screen and, once the home port is left, on the server.</summary>
		[Fact]
		public void UnderTheResourceShipCampaignTheServerGetsTheGoldTheScreenShows()
		{
			var player = TestBoot.IntoHomePort();
			var (gold_ship, icon) = LandmarkIcon(GameDefine.LandmarkType.ResourceGold);
			RunCampaign(player, CampaignTypeDef.SIM_RESOURCE_SHIP_RATE, 2);
			try
			{
				long server_gold = player.Gold;
				int gold = UserDataManager.Param.gold;
				int held = SimFunc.UpdateUserResource((int)RESOURCE_TYPE.GOLD);
				icon.SendMessage("OnClick");
				Assert.Equal(gold + 2 * held, UserDataManager.Param.gold);
				SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)GameDefine.LandmarkType.Dockyard).OnIconTapEvent();
				TestBoot.RunUntil(seen => seen.Contains("dockyard") && SceneManager.IsDone && player.Gold != server_gold, 600);
				Assert.Equal(server_gold + 2 * held, player.Gold);
			}
			finally
			{
				player.Campaigns.Clear();
			}
		}

		[Fact]
		public void AnUpgradeWithTooLittleGoldIsNotAsked()
		{
			var player = TestBoot.IntoHomePort();
			SimBuilding gold_ship = SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)GameDefine.LandmarkType.ResourceGold);
			UserDataManager.Param.gold = BaseDataManager.GetBaseData().landmarkList[UserDataManager.Landmarks[gold_ship.m_landmark_user_id].landmark_id].level[1].gold - 1;
			long gold = player.Gold;
			gold_ship.OnTapEvent();
			Tap(SimMain.GetSimMain().GetSimUI.m_building_set_ui.ActionButton);
			for (int i = 0; i < 30; i++) Host.Frame();
			Assert.False(player.Home.Landmark(gold_ship.m_landmark_user_id).IsBuilding);
			Assert.Equal(gold, player.Gold);
			Assert.Equal(0f, gold_ship.m_build_time);
		}

		/// <summary>Short of an upgrade's gold until the gold ship's load is collected: collected, the upgrade starts on the server.</summary>
		[Fact]
		public void GoldJustCollectedPaysForAnUpgrade()
		{
			var player = TestBoot.IntoHomePort();
			var (gold_ship, icon) = LandmarkIcon(GameDefine.LandmarkType.ResourceGold);
			player.Gold = UserDataManager.Param.gold = Servers.StandInServer.LandmarkGold(1) - 1;
			icon.SendMessage("OnClick");
			gold_ship.OnTapEvent();
			Tap(SimMain.GetSimMain().GetSimUI.m_building_set_ui.ActionButton);
			TestBoot.RunUntil(seen => gold_ship.m_build_time > 0, 300);
			Assert.True(player.Home.Landmark(gold_ship.m_landmark_user_id).IsBuilding);
		}

		/// <summary>The gold ship's load collected while it is being upgraded, then the upgrade cancelled: the gold stays, on the screen and on the server.</summary>
		[Fact]
		public void GoldCollectedDuringABuildStaysWhenTheBuildIsCancelled()
		{
			var player = TestBoot.IntoHomePort();
			var (gold_ship, icon) = LandmarkIcon(GameDefine.LandmarkType.ResourceGold);
			var landmark = player.Home.Landmark(gold_ship.m_landmark_user_id);
			SimBuildingSetUI buttons = SimMain.GetSimMain().GetSimUI.m_building_set_ui;
			gold_ship.OnTapEvent();
			Tap(buttons.ActionButton);
			TestBoot.RunUntil(seen => gold_ship.m_build_time > 0, 300);
			icon.SendMessage("OnClick");
			int shown = UserDataManager.Param.gold + Servers.StandInServer.LandmarkGold(1) / 2;
			gold_ship.OnTapEvent();
			Tap(buttons.m_cancel_button);
			Accept();
			TestBoot.RunUntil(seen => !landmark.IsBuilding && !WWW.AnyPending && UserDataManager.Param.gold == player.Gold, 300);
			Assert.Equal(shown, UserDataManager.Param.gold);
			Assert.Equal(shown, player.Gold);
		}

		/// <summary>The coin ship's gems (one made an hour), collected from its icon: it holds none again, and shows no icon, until a whole gem is made.</summary>
		[Fact]
		public void TheCoinShipHoldsNoGemJustAfterItsCollection()
		{
			var player = TestBoot.IntoHomePort();
			var (coin_ship, icon) = LandmarkIcon(GameDefine.LandmarkType.ResourceShipDarkGold);
			int cp = UserDataManager.Cp.cp_total;
			icon.SendMessage("OnClick");
			Assert.Equal(cp + player.Home.Products[2].Max, UserDataManager.Cp.cp_total);
			for (int i = 0; i < 30; i++) { Host.Frame(); Thread.Sleep(1); }
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<SimIcon>(), i => i.m_target == coin_ship.gameObject);
		}

		[Fact]
		public void CollectingStopsAtTheCapAndLeavesTheRestInTheProducer()
		{
			Login("dev-part05-cap");
			SvUserParam param = UserDataManager.Param;
			param.gold_max = param.gold + 300;
			int held = SimFunc.UpdateUserResource((int)RESOURCE_TYPE.GOLD);

			// A campaign rate of 2 doubles what is taken: 150 taken give the 300 that fit.
			Assert.Equal(300, SimFunc.CorrectUserResource((int)RESOURCE_TYPE.GOLD, 2));
			Assert.Equal(param.gold_max, param.gold);
			Assert.Equal(held - 150, UserDataManager.Products[(int)RESOURCE_TYPE.GOLD].value);
			// Full storage takes nothing.
			Assert.Equal(0, SimFunc.CorrectUserResource((int)RESOURCE_TYPE.GOLD, 1));
			// The coin ship's gems have no cap.
			int cp = UserDataManager.Cp.cp_free;
			int coins = SimFunc.CorrectUserResource((int)RESOURCE_TYPE.CASINO_COIN, 1);
			Assert.True(coins > 0);
			Assert.Equal(cp + coins, UserDataManager.Cp.cp_free);
			SimFunc.CollectedResources.Clear();
		}

		[Fact]
		public void ProductionFillsAtItsRateUntilFull()
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			TimeManager.ServerTime = now;
			UserDataManager.SetUserData(new UserData
			{
				param = new SvUserParam(),
				products = new[] { new SvProductAllData { user_product_id = 7, type = (int)RESOURCE_TYPE.FOOD, max = 400, per_hour = 100, max_time = now + 2 * 3600 * 1000L } },
			}, true);
			// Two hours short of full at 100 an hour: 200 held.
			Assert.Equal(200, SimFunc.UpdateUserResource((int)RESOURCE_TYPE.FOOD));
			UserDataManager.Products[(int)RESOURCE_TYPE.FOOD].max_time = now - 1;
			Assert.Equal(400, SimFunc.UpdateUserResource((int)RESOURCE_TYPE.FOOD));
			// No producer of that kind holds nothing.
			Assert.Equal(0, SimFunc.UpdateUserResource((int)RESOURCE_TYPE.GOLD));
		}

		/// <summary>Stamina on the home port recovers a point an interval as the clock moves on; short of a quest's
		/// stamina, the recovery dialog says its gem price and spends it, or spends the potion it counts.</summary>
		[Fact]
		public void StaminaRecoversWithTimeAndTheRecoveryDialogSpendsGemsOrAPotion()
		{
			var player = TestBoot.IntoHomePort();
			int stamina = UserDataManager.Param.stamina;
			Assert.True(stamina + 2 < UserDataManager.Param.stamina_max);
			// Two intervals pass: two points more, and the time to the next one is shown.
			TimeManager.ServerTime = TimeManager.CurrentTime + 2 * Servers.StandInServer.StaminaRecoverySec * 1000L;
			TestBoot.RunUntil(seen => UserDataManager.Param.stamina == stamina + 2, 60);
			Assert.Equal(stamina + 2, UserDataManager.Param.stamina);
			Assert.NotEmpty(StaminaManager.s_stamina_remain_text);

			// A quest asks for more than is held, as a quest's start asks: the dialog's gems refill it.
			player.AddItem(eItemType.EL_STAMINA_POTION, 0, 1);
			int cp = player.Cp;
			bool? done = null;
			ResourceConsumeManager.PlayInstruction(ConsumeType.Stamina, UserDataManager.Param.stamina_max, b => done = b);
			StaminaRecoveryDialog dialog = UnityEngine.Object.FindObjectsOfType<StaminaRecoveryDialog>().Single();
			Assert.Contains(Servers.StandInServer.StaminaRefillCp.ToString(), dialog.m_campain_stamina.m_number_label.text);
			Assert.False(dialog.m_potion_button.GetComponent<UIButton>().isEnabled);
			Tap(dialog.m_cp_button.gameObject);
			TestBoot.RunUntil(seen => done != null, 600);
			Assert.Equal(cp - Servers.StandInServer.StaminaRefillCp, player.Cp);
			Assert.Equal(UserDataManager.Param.stamina_max, UserDataManager.Param.stamina);

			// Spent on quests again (the server's state, as the client last heard it): the potion the refill's reply counted is used.
			player.Home.Stamina = 0;
			UserDataManager.Param.stamina = 0;
			UserDataManager.Param.stamina_max_time = player.Home.StaminaMaxTime;
			done = null;
			ResourceConsumeManager.PlayInstruction(ConsumeType.Stamina, UserDataManager.Param.stamina_max, b => done = b);
			dialog = UnityEngine.Object.FindObjectsOfType<StaminaRecoveryDialog>().Single(d => d.m_potion_button.GetComponent<UIButton>().isEnabled);
			Assert.EndsWith("1", dialog.m_potion_button_text.text);
			Tap(dialog.m_potion_button.gameObject);
			TestBoot.RunUntil(seen => done != null, 600);
			Assert.Equal(player.Home.StaminaMax, player.Home.Stamina);
			Assert.Equal(0, player.ItemNum(eItemType.EL_STAMINA_POTION, 0));
			Assert.Equal(0, UserDataManager.GetItemData(eItemType.EL_STAMINA_POTION, 0).num);
		}

		/// <summary>While a stamina discount campaign runs (half the price), the recovery dialog says the discounted gems,
		/// and they are what the server spends.</summary>
		[Fact]
		public void UnderAStaminaDiscountTheRecoveryDialogSaysAndSpendsTheDiscountedGems()
		{
			var player = TestBoot.IntoHomePort();
			RunCampaign(player, CampaignTypeDef.STAMINA_DISCOUNT_RATE, 50);
			try
			{
				int cp = player.Cp;
				bool? done = null;
				ResourceConsumeManager.PlayInstruction(ConsumeType.Stamina, UserDataManager.Param.stamina_max, b => done = b);
				StaminaRecoveryDialog dialog = UnityEngine.Object.FindObjectsOfType<StaminaRecoveryDialog>().Single();
				Assert.Contains((Servers.StandInServer.StaminaRefillCp / 2).ToString(), dialog.m_campain_stamina.m_number_label.text);
				Tap(dialog.m_cp_button.gameObject);
				TestBoot.RunUntil(seen => done != null, 600);
				Assert.Equal(cp - Servers.StandInServer.StaminaRefillCp / 2, player.Cp);
			}
			finally
			{
				player.Campaigns.Clear();
			}
		}

		// The home port with the PvP cost spent (the test's own call, on the server and as the client last heard it).
		static Servers.StandInServer.ArenaState IntoHomePortShortOfPvPCost(out Servers.StandInServer.GamePlayer player)
		{
			player = TestBoot.IntoHomePort();
			var arena = TestServers.Server.ArenaOf(player);
			arena.PvPCost = 0;
			UserDataManager.Param.pvp_cost = 0;
			UserDataManager.Param.pvp_cost_max_time = arena.PvPCostMaxTime;
			return arena;
		}

		/// <summary>Short of PvP cost, as a PvP sortie's start asks: the recovery dialog says the gems of the PvP cost's
		/// product, which refill it on the server and on the screen.</summary>
		[Fact]
		public void ShortOfPvPCostTheRecoveryDialogsGemsRefillIt()
		{
			var arena = IntoHomePortShortOfPvPCost(out var player);
			int cp = player.Cp;
			bool? done = null;
			ResourceConsumeManager.PlayInstruction(ConsumeType.PvPCost, 1, b => done = b);
			StaminaRecoveryDialog dialog = UnityEngine.Object.FindObjectsOfType<StaminaRecoveryDialog>().Single();
			Assert.Contains(Servers.StandInServer.StaminaRefillCp.ToString(), dialog.m_campain_pvpcost.m_number_label.text);
			Tap(dialog.m_cp_button.gameObject);
			TestBoot.RunUntil(seen => done != null, 600);
			Assert.Equal(cp - Servers.StandInServer.StaminaRefillCp, player.Cp);
			Assert.Equal(Servers.StandInServer.PvPCostMax, arena.PvPCost);
			Assert.Equal(Servers.StandInServer.PvPCostMax, UserDataManager.Param.pvp_cost);
		}

		/// <summary>Short of PvP cost with a PvP cost potion held: the recovery dialog's potion button uses it, which refills
		/// the cost on the server and on the screen.</summary>
		[Fact]
		public void ShortOfPvPCostThePotionRefillsIt()
		{
			var arena = IntoHomePortShortOfPvPCost(out var player);
			player.AddItem(eItemType.EL_PVP_COST_POTION, 0, 1);
			UserDataManager.SetUserItems(new[] { new SvItemData { category = eItemType.EL_PVP_COST_POTION, id = 0, num = 1 } });
			bool? done = null;
			ResourceConsumeManager.PlayInstruction(ConsumeType.PvPCost, 1, b => done = b);
			Tap(UnityEngine.Object.FindObjectsOfType<StaminaRecoveryDialog>().Single().m_potion_button.gameObject);
			TestBoot.RunUntil(seen => done != null, 600);
			Assert.Equal(0, player.ItemNum(eItemType.EL_PVP_COST_POTION, 0));
			Assert.Equal(Servers.StandInServer.PvPCostMax, arena.PvPCost);
			Assert.Equal(Servers.StandInServer.PvPCostMax, UserDataManager.Param.pvp_cost);
		}

		/// <summary>Short of grand arena cost under its half-price campaign, holding the 15 gems the dialog says but not the
		/// full 30: its gem button refills the cost for the 15.</summary>
		[Fact]
		public void UnderAGrandArenaCostDiscountTheDiscountedGemsRefillIt()
		{
			var arena = IntoHomePortShortOfPvPCost(out var player);
			arena.GACost = 0;
			UserDataManager.Param.ga_cost = 0;
			UserDataManager.Param.ga_cost_max_time = arena.GACostMaxTime;
			player.CpBuy = 0;
			player.CpFree = UserDataManager.Cp.cp_total = Servers.StandInServer.StaminaRefillCp / 2;
			RunCampaign(player, CampaignTypeDef.GACOST_DISCOUNT_RATE, 50);
			try
			{
				bool? done = null;
				ResourceConsumeManager.PlayInstruction(ConsumeType.GACost, 1, b => done = b);
				StaminaRecoveryDialog dialog = UnityEngine.Object.FindObjectsOfType<StaminaRecoveryDialog>().Single();
				Assert.Contains((Servers.StandInServer.StaminaRefillCp / 2).ToString(), dialog.m_campain_gacost.m_number_label.text);
				Tap(dialog.m_cp_button.gameObject);
				TestBoot.RunUntil(seen => done != null, 600);
				Assert.Equal(0, player.Cp);
				Assert.Equal(Servers.StandInServer.GACostMax, arena.GACost);
				Assert.Equal(Servers.StandInServer.GACostMax, UserDataManager.Param.ga_cost);
			}
			finally
			{
				player.Campaigns.Clear();
			}
		}

		/// <summary>Short of grand arena cost with a potion the client counts but the server no longer holds (the test's
		/// own call): the server refuses its use, and the cost and the count on the screen stay.</summary>
		[Fact]
		public void AGrandArenaCostPotionTheServerRefusesRefillsNothing()
		{
			var arena = IntoHomePortShortOfPvPCost(out _);
			arena.GACost = 0;
			UserDataManager.Param.ga_cost = 0;
			UserDataManager.Param.ga_cost_max_time = arena.GACostMaxTime;
			UserDataManager.SetUserItems(new[] { new SvItemData { category = eItemType.EL_GA_COST_POTION, id = 0, num = 1 } });
			bool? done = null;
			ResourceConsumeManager.PlayInstruction(ConsumeType.GACost, 1, b => done = b);
			Tap(UnityEngine.Object.FindObjectsOfType<StaminaRecoveryDialog>().Single().m_potion_button.gameObject);
			TestBoot.RunUntil(seen => done != null, 600);
			Assert.Equal(0, UserDataManager.Param.ga_cost);
			Assert.Equal(1, UserDataManager.GetItemData(eItemType.EL_GA_COST_POTION, 0).num);
		}

		/// <summary>Short of free gacha points, as a lineup paid in them asks: the notice shows, and once closed the
		/// sequence reports that nothing was spent.</summary>
		[Fact]
		public void ShortOfGachaPointsTheNoticeShowsAndNothingIsSpent()
		{
			TestBoot.IntoHomePort();
			UserDataManager.Param.free_gacha_point = 0;
			bool? done = null;
			ResourceConsumeManager.Consume(ConsumeType.GachaPoint, 1, b => done = b, true, null);
			Accept();
			TestBoot.RunUntil(seen => done != null, 300);
			Assert.False(done);
		}

		/// <summary>The sea chart, opened as the home port's map button opens it: the series' areas, their hubs
		/// and courses drawn from the map tables, the areas the player holds open; the area window's second chapter
		/// jumps to the second chart, whose hub lists its quest.</summary>
		[Fact]
		public void TheMapDrawsTheSeriesAreasHubsAndCoursesFromTheData()
		{
			// The test's own calls: area 2, the second chapter's first, is open to the player, its quest 10 accepted.
			var player = TestBoot.IntoHomePort();
			player.Home.Areas.Add(2);
			player.AcceptedQuests.Add(10);
			MapMain map = IntoMap("map");
			MapBase chart = map.m_map_func;
			// Series 1: area 1 and, last, the area not open yet that ends it.
			Assert.Equal(new[] { 1, 3 }, chart.GetSeries().GetIds());
			Assert.Equal(2, chart.GetAreaMax());
			// The travel maps' ranking button and panel are not shown.
			Assert.False(map.m_map_ui.m_ranking_button.gameObject.activeSelf);
			Assert.False(map.m_map_ui.m_travel_info.gameObject.activeSelf);
			// ... nor the expedition map's reset button.
			Assert.Null(map.m_map_ui.m_obj_expedition_reset_button);
			// ... nor, the hard chart not open, the normal/hard switch.
			Assert.False(map.m_map_ui.m_mode_change_button.gameObject.activeInHierarchy);
			// The first two hubs of area 1 have their icons, on the chart where the table puts them.
			Assert.NotNull(chart.GetHubIconObject(1, 1));
			Assert.NotNull(chart.GetHubIconObject(1, 2));
			Assert.Equal(100f, chart.GetHubPosition(1, 2).x - chart.GetHubPosition(1, 1).x, 3);
			// The course between them follows the table's curve.
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<MapCourseContainer>(), course => course.m_line_bezier.m_end_v == new Vector2(100, 0) && course.m_line_bezier.m_controll_v == new Vector2(50, 50));
			// Its area button opens the area window on the open area 1, a series' ids but its last; the second chapter's
			// paging shown while its first area is open, its right arrow lists area 2 of series 7.
			GameObject area_button = map.m_map_ui.m_obj_area_button;
			TestBoot.RunUntil(seen => UIEventListener.Get(area_button).onClick != null, 60);
			Tap(area_button);
			MapAreaSelectWindow window = UnityEngine.Object.FindObjectsOfType<MapAreaSelectWindow>().Single();
			Assert.Equal(new[] { 1 }, window.map_area_info.m_area.Select(a => a.GetId()));
			Assert.Single(UnityEngine.Object.FindObjectsOfType<MapAreaJumpCell>());
			Assert.True(window.m_chapter_select_root.activeSelf);
			Tap(window.m_chapter_right.gameObject);
			Assert.Equal(new[] { 2 }, window.map_area_info.m_area.Select(a => a.GetId()));
			// Its cell jumps to the second chart (series 7), drawn with its area's title (not complete); its hub lists
			// quest 10, whose start button opens the sortie for it.
			Tap(window.map_area_info.m_button_start[0].gameObject);
			chart = IntoMap("second_map").m_map_func;
			Assert.IsType<MapSecond>(chart);
			Assert.False(chart.m_map_main.m_map_ui.m_clear_crown.activeSelf);
			TapHub(chart, 2, 1);
			Tap(UnityEngine.Object.FindObjectsOfType<QuestCell>().Single(q => q.m_title_text.text == "quest10").m_button_start);
			TestBoot.RunUntil(seen => SortieSelectWindow.Instance != null, 600);
			Assert.Equal(10, QuestUtil.GetLastQuestId());
		}

		/// <summary>The hard chart (series 6), reached from the sea chart's mode button once its first area is open: its
		/// area window pages to the hard second chapter (series 8) only once that chapter's first area is open, whatever
		/// the normal second chapter's.</summary>
		[Fact]
		public void TheHardChartsAreaWindowPagesOnlyToAnOpenHardChapter()
		{
			// The test's own calls: the hard chart's area and the normal second chapter's are open to the player.
			var player = TestBoot.IntoHomePort();
			player.Home.Areas.AddRange(new[] { 1000001, 2 });
			player.IngameTutorial = -1;
			// ... taken in before the chart is drawn from them.
			Refresh();
			MapMain map = IntoMap("map");
			TestBoot.RunUntil(seen => map.m_map_ui.m_mode_change_button.onClick != null && !map.IsProcExec(), 600);
			Tap(map.m_map_ui.m_mode_change_button.gameObject);
			map = IntoMap("hard_map");
			Assert.IsType<MapHardFirst>(map.m_map_func);
			MapAreaSelectWindow window = AreaWindow(map);
			Assert.False(window.m_chapter_select_root.activeSelf);
			Assert.False(window.m_chapter_right.gameObject.activeInHierarchy);
		}

		/// <summary>The charts a player reaches: the job change area of the chart's event window opens the vortex chart, which
		/// lists a job change quest held at its hub; the home port's map button opens the chart the player was on last (the
		/// second chart), whose normal/hard switch opens the second hard chart; the hard charts' area windows jump between
		/// the two; each its MapMain with its own chart class, its open hub shown.</summary>
		[Fact]
		public void TheMapButtonOpensTheChartLeftLastAndItsHardSwitchTheHardChartOfItsSeries()
		{
			// The test's own calls: the job change area, the second chart's area 2 and both hard charts' areas open.
			var player = TestBoot.IntoHomePort();
			player.Home.Areas.AddRange(new[] { 101, 2, 1000001, 1000002 });
			player.IngameTutorial = -1;
			// ... and the job change quest 11 held (as the server would hand it; the stand-in hands none out): the vortex
			// chart shows its hub, whose tap lists it.
			player.AcceptedQuests.Add(11);
			MapBase vortex = IntoEventArea("vortex_map").m_map_func;
			Assert.IsType<MapJobChangeVortex>(vortex);
			TapHub(vortex, 101, 1);
			Assert.Equal("job change quest", UnityEngine.Object.FindObjectsOfType<QuestCell>().Single().m_title_text.text);
			// The second chart, as the area window's second chapter jumps to it; then home from its home port button.
			SceneManager.ChangeScene("second_map", SceneManager.Type.Object, true, true, false, true, true, true);
			MapMain map = IntoMap("second_map");
			Assert.True(map.m_map_func.GetHubIconObject(2, 1).activeSelf);
			TestBoot.RunUntil(seen => UIEventListener.Get(map.m_map_ui.m_obj_sim_button).onClick != null && !map.IsProcExec(), 600);
			Tap(map.m_map_ui.m_obj_sim_button);
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted(), 3000);
			Tap(SimMain.GetSimMain().GetSimUI.m_sim_main_ui.MapButton);
			map = IntoMap("second_map");
			Assert.IsType<MapSecond>(map.m_map_func);
			TestBoot.RunUntil(seen => map.m_map_ui.m_mode_change_button.onClick != null && !map.IsProcExec(), 600);
			Tap(map.m_map_ui.m_mode_change_button.gameObject);
			map = IntoMap("hard_second_map");
			Assert.IsType<MapHardSecond>(map.m_map_func);
			// Its area window lists its area; paged left, the first hard chart's, whose cell opens that chart, whose area
			// window lists its area and, paged right, jumps to the second hard chart again.
			MapAreaSelectWindow window = AreaWindow(map);
			Assert.Equal(new[] { 1000002 }, window.map_area_info.m_area.Select(a => a.GetId()));
			Tap(window.m_chapter_left.gameObject);
			Tap(window.map_area_info.m_button_start[0].gameObject);
			map = IntoMap("hard_map");
			Assert.IsType<MapHardFirst>(map.m_map_func);
			window = AreaWindow(map);
			Assert.Equal(new[] { 1000001 }, window.map_area_info.m_area.Select(a => a.GetId()));
			Tap(window.m_chapter_right.gameObject);
			Tap(window.map_area_info.m_button_start[0].gameObject);
			Assert.IsType<MapHardSecond>(IntoMap("hard_second_map").m_map_func);
		}

		// The chart's area button tapped once it takes taps: the area window it opens.
		static MapAreaSelectWindow AreaWindow(MapMain map)
		{
			GameObject area_button = map.m_map_ui.m_obj_area_button;
			TestBoot.RunUntil(seen => UIEventListener.Get(area_button).onClick != null && !map.IsProcExec(), 600);
			Tap(area_button);
			return UnityEngine.Object.FindObjectsOfType<MapAreaSelectWindow>().Single();
		}

		/// <summary>On the sea chart, the hub that the cleared quest 1 leads to is open: its tap lists the quest the player
		/// holds there, whose start button opens the sortie for it.</summary>
		[Fact]
		public void TheChartsHubOpenedByAClearedQuestListsItsQuestAndStartsIt()
		{
			var player = TestBoot.IntoHomePort();
			// The test's own calls: quest 1 cleared, quest 2 accepted, the in-game tutorials done.
			player.ClearedQuests.Add(1);
			player.AcceptedQuests.Add(2);
			player.IngameTutorial = -1;
			// ... taken in before the chart is drawn from them.
			Refresh();
			MapBase chart = IntoMap("map").m_map_func;
			// The open area's first hub (quest 1's, where a new player starts) is open too.
			Assert.True(chart.IsHubEnable(1, 1));
			Assert.True(chart.IsHubEnable(1, 2));
			TapHub(chart, 1, 2);
			QuestCell quest = UnityEngine.Object.FindObjectsOfType<QuestCell>().Single();
			Assert.Equal("quest2", quest.m_title_text.text);
			// a normal quest shows no guild chain ranking or log button
			Assert.False(quest.m_guild_chain_ranking_button.gameObject.activeInHierarchy || quest.m_guild_chain_log_button.gameObject.activeInHierarchy);
			Tap(quest.m_button_start);
			TestBoot.RunUntil(seen => SortieSelectWindow.Instance != null, 600);
			Assert.Equal(2, QuestUtil.GetLastQuestId());
		}

		/// <summary>A new player plays on from the start, winning the quests in the order the data opens them, each from its
		/// hub: quest 2 brings the training landmark and quest 3 the transform landmark (their got dialogs after the clear);
		/// quest 3's chapter button opens area 2 on the second chart, where quest 10 brings ship 2 (its got dialog), each
		/// once: quest 10 won again brings none. Quest 106, of area HARD_MODE_OPEN_AREA and naming an area
		/// (cultivate_map_id), opens the hard chart as the chart starts again (MapCommunication.OpenHardMode): the first
		/// chart shows its normal/hard switch, whose hard chart lists the first hard quest (quest 1's twin) on its first hub;
		/// won, it opens the next hard quest on the second hub. Both landmarks then stand in the home port, and the
		/// transform landmark opens the vortex chart.</summary>
		[Fact]
		public void PlayedOnFromTheStartTheQuestsBringTheirShipAndLandmarksAndOpenTheHardChart()
		{
			Login("dev-part05-helper-" + Guid.NewGuid().ToString("N"));
			var player = TestBoot.IntoHomePort();
			// The test's own calls: the in-game tutorials done, taken in at a restart; the battles on auto (as chosen in an
			// earlier battle).
			player.IngameTutorial = -1;
			PlayerPrefs.SetInt("btl_skill_auto", (int)AUTO_MODE.ON);
			Host.Reset();
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
			IntoMap("map");
			Assert.Empty(Win(player, "map", 1, 1, "quest1"));
			Assert.Equal(new[] { "Training camp" }, Win(player, "map", 1, 2, "quest2"));
			// Quest 3's hub carries its landmark's balloon until it is cleared.
			MapHubContainer hub = SingletonBase<MapMain>.Instance.m_map_func.GetHubIconObject(1, 3).GetComponent<MapHubContainer>();
			Assert.Equal((true, Localization.Get("MAP_SYMBOL_LANDMARK")), (hub.m_feature_icon1.activeSelf, hub.m_feature_icon1_text.text));
			Assert.Equal(new[] { "Vortex" }, Win(player, "map", 1, 3, "quest3"));
			Assert.Equal(new[] { 22, 21 }, player.Home.Landmarks.Select(l => l.LandmarkId).Where(id => id > 20));
			// Area 2, which quest 3's chapter open button opens.
			MapMain map = SingletonBase<MapMain>.Instance;
			TestBoot.RunUntil(seen => map.m_map_ui.m_obj_chapter_open_button.activeSelf, 600);
			Tap(map.m_map_ui.m_obj_chapter_open_button);
			IntoMap("second_map");
			Assert.Equal(new[] { "ship2" }, Win(player, "second_map", 2, 1, "quest10"));
			// The test's own call: a hero of ship 2's colour for it to sail with (as the gacha gives one).
			player.Heroes.Add(new System.Collections.Generic.Dictionary<string, object>(player.Heroes[0]) { ["user_hero_id"] = 900000L + player.UserId, ["hero_id"] = 2, ["is_leader"] = 0 });
			Assert.Empty(Win(player, "second_map", 2, 2, "quest106"));
			// A quest's ship comes with its first clear only: quest 10 won again brings none.
			Assert.Empty(Win(player, "second_map", 2, 1, "quest10"));
			Assert.Single(player.Ships, s => (int)s["ship_id"] == 2);
			map = SingletonBase<MapMain>.Instance;
			Assert.Contains(1000001, UserDataManager.Areas.Keys);
			// The second chart's switch stays hidden (its hard twin, area 1000002, is not open); the first chart's shows.
			Assert.False(map.m_map_ui.m_mode_change_button.gameObject.activeInHierarchy);
			MapAreaSelectWindow window = AreaWindow(map);
			Tap(window.m_chapter_left.gameObject);
			Tap(window.map_area_info.m_button_start[0].gameObject);
			map = IntoMap("map");
			TestBoot.RunUntil(seen => map.m_map_ui.m_mode_change_button.onClick != null && !map.IsProcExec(), 600);
			Assert.True(map.m_map_ui.m_mode_change_button.gameObject.activeInHierarchy);
			Tap(map.m_map_ui.m_mode_change_button.gameObject);
			IntoMap("hard_map");
			Assert.Empty(Win(player, "hard_map", 1000001, 1, "quest1"));
			Assert.Contains(1000001, player.ClearedQuests);
			// its stamina taken (Win filled it before)
			Assert.Equal(player.Home.StaminaMax - QuestUtil.GetBaseQuestByID(1000001).stamina_cost, player.Home.Stamina);
			// The next hard quest (quest 2's twin) is open, listed on the hard chart's second hub, its gold and food at the hard
			// area's reward ratio (mapList).
			Assert.Contains(1000002, player.AcceptedQuests);
			map = SingletonBase<MapMain>.Instance;
			TestBoot.RunUntil(seen => !map.IsProcExec(), 600);
			TapHub(map.m_map_func, 1000001, 2);
			QuestCell next = UnityEngine.Object.FindObjectsOfType<QuestCell>().Single(c => c.m_title_text.text == "quest2");
			Assert.Equal("   100    100", next.m_resource_num.text);
			// Won too, it opens the hard twins of the quests that wait for quest 2.
			Assert.Empty(Win(player, "hard_map", 1000001, 2, "quest2"));
			Assert.Contains(1000003, player.AcceptedQuests);
			map = SingletonBase<MapMain>.Instance;
			// Home from the chart: both landmarks stand in the home port; the transform landmark opens the vortex chart.
			TestBoot.RunUntil(seen => UIEventListener.Get(map.m_map_ui.m_obj_sim_button).onClick != null && !map.IsProcExec(), 600);
			Tap(map.m_map_ui.m_obj_sim_button);
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted(), 3000);
			SimBuilding Standing(GameDefine.LandmarkType type) => SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)type);
			Assert.Equal(player.Home.Landmarks.Single(l => l.LandmarkId == 22).Id, Standing(GameDefine.LandmarkType.Training).m_landmark_user_id);
			Standing(GameDefine.LandmarkType.Transform).OnIconTapEvent();
			MapBase vortex = IntoMap("vortex_map").m_map_func;
			Assert.IsType<MapJobChangeVortex>(vortex);
			Assert.NotNull(vortex.GetHubIconObject(101, 1));
		}

		// A quest won as a player wins it from the chart: its hub tapped, its start, the sortie's recommended deck and a
		// helper, the battle fought to its result and its Next back to the chart, the clear tapped away; gives the names
		// that the got dialogs that follow show, each tapped away. The test's own call before: stamina for it (as a player
		// waits for it).
		internal static System.Collections.Generic.List<string> Win(Servers.StandInServer.GamePlayer player, string scene, int area, int hub, string title)
		{
			player.Home.Stamina = player.Home.StaminaMax;
			Refresh();
			MapMain map = SingletonBase<MapMain>.Instance;
			TestBoot.RunUntil(seen => !map.IsProcExec(), 600);
			TapHub(map.m_map_func, area, hub);
			Tap(UnityEngine.Object.FindObjectsOfType<QuestCell>().Single(q => q.m_title_text.text == title).m_button_start);
			Tap(RecommendedDeckStartButton());
			// a quest without helpers (a hard twin: CreateHardQuest leaves is_enable_helper out) asks to sail without one
			if (QuestUtil.GetLastBaseQuest().is_enable_helper == 1) {
				TakeAHelper();
			} else {
				DialogBase alone = null;
				TestBoot.RunUntil(seen => (alone = UnityEngine.Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d.m_text.text == Localization.Get("SORTIE_SELECT_HELPER_OFF_DIALOG"))) != null, 300);
				Tap(alone.m_confirm.m_btn_accept.gameObject);
			}
			BackFromTheBattle(scene);
			MapQuestClearDirection clear = UnityEngine.Object.FindObjectsOfType<MapQuestClearDirection>().Single();
			clear.m_close_button.onClick(clear.gameObject);
			// Each got dialog's OK opens the next (ship, then landmark).
			var got = new System.Collections.Generic.List<MonoBehaviour>();
			var names = new System.Collections.Generic.List<string>();
			TestBoot.FramesUntil(() => {
				MonoBehaviour window = UnityEngine.Object.FindObjectsOfType<MapShipGotWindow>().Concat<MonoBehaviour>(UnityEngine.Object.FindObjectsOfType<MapLandmarkGotWindow>()).FirstOrDefault(w => !got.Contains(w));
				if (window == null) return got.All(w => w == null);
				got.Add(window);
				object Part(string name) => window.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(window);
				names.Add(((UILabel)Part(window is MapShipGotWindow ? "m_ship_name" : "m_name")).text);
				Tap(((Component)Part("m_ok_button")).gameObject);
				return false;
			});
			return names;
		}

		// A sortie started: the battle runs to its result, whose Next goes back to the chart of the scene, where the quest's
		// clear shows.
		static void BackFromTheBattle(string scene)
		{
			// Won, with no friend request sent.
			TestBoot.RunUntil(seen => { UnityEngine.Object.FindObjectsOfType<UIResultFriend>().FirstOrDefault()?.OnClickClose(null);
				return seen.Contains("battle") && seen[seen.Count - 1] == scene && SceneManager.IsDone && UnityEngine.Object.FindObjectsOfType<MapQuestClearDirection>().Any(); }, 6000);
		}

		// The home port's map button opened (as SimMainUI's with no series saved), or a tap already
		// made that leads to the scene: the chart of that scene, once drawn.
		internal static MapMain IntoMap(string scene)
		{
			if (scene == "map") SimMain.ChangeSceneFromSim("map", SceneManager.Type.Object, true, true, true, true, true, true);
			MapMain map = null;
			TestBoot.RunUntil(seen => seen.Contains(scene) && SceneManager.IsDone && (map = SingletonBase<MapMain>.Instance) != null && map.m_map_ui != null, 3000);
			Assert.NotNull(map?.m_map_ui);
			return map;
		}

		// The chart's event button, then the event area window's one cell (the one area the player holds
		// of them): the chart of the scene it leads to.
		internal static MapMain IntoEventArea(string scene)
		{
			Refresh();	// the test's own calls on the player taken in before the chart is drawn from them
			MapMain map = IntoMap("map");
			// The event button listens once the map UI has started, and takes taps once no step of the chart runs.
			GameObject events = map.m_map_ui.m_obj_event_button;
			TestBoot.RunUntil(seen => UIEventListener.Get(events).onClick != null && !map.IsProcExec(), 600);
			Tap(events);
			Tap(UnityEngine.Object.FindObjectsOfType<MapRegularEventAreaCell>().Concat<Component>(UnityEngine.Object.FindObjectsOfType<MapSpecialEventAreaCell>()).Single().gameObject);
			return IntoMap(scene);
		}

		/// <summary>The travel map, opened from the event area window while its campaign runs: its panel shows
		/// the player's travel points and what is left to the next reward, as the server has them; its special
		/// quest, opened, marks its hub next.</summary>
		[Fact]
		public void TheTravelMapOpensWhileItsCampaignRunsAndShowsThePlayersStanding()
		{
			var player = TestBoot.IntoHomePort();
			// The test's own calls: the travel area is open to the player, its campaign runs (series 5), the quest that
			// triggers its special quest 7 is cleared, the in-game tutorials done.
			player.Home.Areas.Add(300);
			player.ClearedQuests.Add(1);
			player.Home.TravelPoint = 30;
			player.IngameTutorial = -1;
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			player.Campaigns.Add(new System.Collections.Generic.Dictionary<string, object>
			{
				["campaign_id"] = 500, ["type"] = (int)CampaignTypeDef.AREA_TRAVEL_OPEN, ["start"] = now - 3600000, ["end"] = now + 3600000, ["param1"] = 5, ["is_display"] = 1, ["text"] = "travel",
			});
			try
			{
				MapMain map = IntoEventArea("travel_map");
				Assert.IsType<MapTravel>(map.m_map_func);
				Assert.True(map.m_map_func.IsHubEnable(300, 1));
				Transform info = map.m_map_ui.m_travel_info.transform;
				TestBoot.RunUntil(seen => info.Find("m_next_reward_point_label").GetComponent<UILabel>().text != "", 600);
				Assert.Contains((Servers.StandInServer.TravelRewardPoint - 30).ToString(), info.Find("m_next_reward_point_label").GetComponent<UILabel>().text);
				Assert.Contains("30", info.Find("m_my_point_label").GetComponent<UILabel>().text);
				Assert.True(info.gameObject.activeSelf);

				// Coming from the chart, the special quest's notice shows; once closed, the quest is opened on the server,
				// and the hub it stands at is marked next from the reply's player data.
				GameObject next = map.m_map_func.GetHubIconObject(300, 1).GetComponent<MapHubContainer>().m_icon_next;
				Assert.False(next.activeSelf);
				Accept();
				TestBoot.RunUntil(seen => next.activeSelf, 600);
				Assert.Contains(7, player.AcceptedQuests);
				Assert.True(next.activeSelf);
			}
			finally
			{
				player.Campaigns.Clear();
			}
		}

		/// <summary>The expedition map, opened from the event area window once its quest is won: started over from its
		/// reset button while resets are left (then the button is off), its first hub's tap opening the sortie for its quest again;
		/// the battle won with a helper, the chart shows the quest's clear and the expedition's, and once they are tapped away it takes taps again.</summary>
		[Fact]
		public void TheExpeditionMapIsResetFromItsButtonAndItsHubOpensTheSortie()
		{
			// Another player, who helps.
			Login("dev-part05-helper-" + Guid.NewGuid().ToString("N"));
			var player = TestBoot.IntoHomePort();
			// The test's own calls: the expedition area is open to the player, its quest 6 won, the in-game tutorials done.
			player.Home.Areas.Add(200);
			player.ClearedQuests.Add(6);
			player.IngameTutorial = -1;
			MapMain map = IntoEventArea("expedition_map");
			Assert.IsType<MapExpedition>(map.m_map_func);
			Assert.True(map.m_map_func.IsHubEnable(200, 1));

			GameObject reset = map.m_map_ui.m_obj_expedition_reset_button;
			TestBoot.RunUntil(seen => UIEventListener.Get(reset).onClick != null, 60);
			Tap(reset);
			Accept();
			MapMain left = map;
			TestBoot.RunUntil(seen => SceneManager.IsDone && (map = SingletonBase<MapMain>.Instance) != left && map != null && map.m_map_ui != null, 3000);
			Assert.Equal(0, player.Home.ExpeditionResets);
			Assert.Equal(0, UserDataManager.Expedition.available_reset_num);
			reset = map.m_map_ui.m_obj_expedition_reset_button;
			TestBoot.RunUntil(seen => UIEventListener.Get(reset).onClick != null, 60);
			Assert.False(reset.GetComponent<UIButton>().isEnabled);

			TapHub(map.m_map_func, 200, 1);
			Tap(RecommendedDeckStartButton());
			Assert.Equal(6, QuestUtil.GetLastQuestId());
			TakeAHelper();
			// Won; back on the chart, both clears are tapped away.
			BackFromTheBattle("expedition_map");
			for (int i = 0; i < 2; i++) {
				MapQuestClearDirection clear = UnityEngine.Object.FindObjectsOfType<MapQuestClearDirection>().Single();
				clear.m_close_button.onClick(clear.gameObject);
				Host.Frame();
			}
			map = SingletonBase<MapMain>.Instance;
			Tap(map.m_map_ui.m_obj_event_button);
			Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<MapRegularEventAreaCell>());
		}

		/// <summary>The treasure chest map, opened from the event area window while its campaign runs: today's boss
		/// hub is placed from its quest, the shared gauge polled from the server is shown, and its fever's banner.</summary>
		[Fact]
		public void TheChestMapOpensWhileItsCampaignRunsAndShowsTheSharedGauge()
		{
			var player = TestBoot.IntoHomePort();
			// The test's own calls: the chest area is open to the player, its campaign runs (series 10), 3 of the 30
			// quests are cleared (not quest 1, whose special quest would be told of first), the in-game tutorials done.
			player.Home.Areas.Add(400);
			player.ClearedQuests.UnionWith(new[] { 2, 3, 4 });
			player.IngameTutorial = -1;
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			player.Campaigns.Add(new System.Collections.Generic.Dictionary<string, object>
			{
				["campaign_id"] = 501, ["type"] = (int)CampaignTypeDef.AREA_CHEST_EVENT_OPEN, ["start"] = now - 3600000, ["end"] = now + 3600000, ["param1"] = 10, ["is_display"] = 1, ["text"] = "chest",
			});
			// ... and its fever (series 10).
			player.Campaigns.Add(new System.Collections.Generic.Dictionary<string, object>
			{
				["campaign_id"] = 502, ["type"] = (int)CampaignTypeDef.CHEST_EVENT_FEVER, ["start"] = now - 3600000, ["end"] = now + 3600000, ["param2"] = 10, ["is_display"] = 1, ["text"] = "fever",
			});
			try
			{
				MapMain map = IntoEventArea("chest_map");
				MapChestEvent chest = Assert.IsType<MapChestEvent>(map.m_map_func);
				Assert.True(chest.IsHubEnable(400, 1));
				TestBoot.RunUntil(seen => !string.IsNullOrEmpty(chest.m_parts.m_tag_phase.text), 600);
				Assert.True(chest.m_parts.chest_gauge_root.activeSelf);
				Assert.Equal(3f / Servers.StandInServer.QuestRows().Count(), chest.m_parts.m_tag_gauge.fillAmount, 3);
				Assert.Equal("0", chest.m_parts.m_tag_phase.text);
				// The fever's banner slides in and loops its effect.
				MapEventCampaign fever = map.m_map_ui.m_chest_fever;
				TestBoot.RunUntil(seen => fever.m_animation.IsPlaying("KoraBonusEff01"), 600);
				Assert.True(fever.m_animation.IsPlaying("KoraBonusEff01"));
				Assert.Equal("fever", fever.m_caption.text);
			}
			finally
			{
				player.Campaigns.Clear();
			}
		}

		/// <summary>The regular event map, opened from the chart's event button and the event area window: its
		/// area drawn from the tables, its hub open for the quest the player holds there, the hub's tap listing it, its start
		/// button opening the sortie.</summary>
		[Fact]
		public void TheRegularEventMapOpensFromTheChartsEventButtonAndListsItsQuest()
		{
			var player = TestBoot.IntoHomePort();
			// The test's own calls: the event area is open to the player, its quest 4 accepted, the in-game tutorials done.
			player.Home.Areas.Add(100);
			player.AcceptedQuests.Add(4);
			player.IngameTutorial = -1;
			MapMain map = IntoEventArea("event_map");
			MapBase chart = Assert.IsType<MapEvent>(map.m_map_func);
			Assert.Equal(new[] { 100 }, chart.GetSeries().GetIds());
			Assert.True(chart.IsHubEnable(100, 1));
			TapHub(chart, 100, 1);
			QuestCell quest = UnityEngine.Object.FindObjectsOfType<QuestCell>().Single();
			Assert.Equal("event quest", quest.m_title_text.text);
			// Not cleared, its raid button is gone with the raid's title and key cost; it has no recommended deck, nor the recommend label.
			Assert.False(quest.m_customlabel_raid_title.gameObject.activeInHierarchy);
			Assert.False(quest.m_recommend_label.gameObject.activeInHierarchy);
			// Playable, it has no disable cover.
			Assert.False(quest.m_disable_obj.activeSelf);
			// Its start button: the quest's stamina is enough, so the list closes and the sortie opens for it.
			Tap(quest.m_button_start);
			TestBoot.RunUntil(seen => SortieSelectWindow.Instance != null, 600);
			Assert.NotNull(SortieSelectWindow.Instance);
			Assert.Equal(4, QuestUtil.GetLastQuestId());
			Assert.False(map.m_map_quest_list.IsOpen());
		}

		// The event quest's raid button tapped on the event map, the player holding that many keys; cp: the player's gems before the tap.
		static Servers.StandInServer.GamePlayer IntoEventQuestRaid(int keys, out int cp)
		{
			var player = TestBoot.IntoHomePort();
			// The test's own calls: the event area is open to the player, its quest 4 (a raid of 2 keys) cleared with three
			// medals, the keys held, the in-game tutorials done.
			player.Home.Areas.Add(100);
			player.ClearedQuests.Add(4);
			player.BestPoints[4] = 3;
			player.AddItem(90, 0, keys);
			player.IngameTutorial = -1;
			MapMain map = IntoEventArea("event_map");
			TapHub(map.m_map_func, 100, 1);
			cp = player.Cp;
			Tap(UnityEngine.Object.FindObjectsOfType<QuestCell>().Single().m_button_raid);
			return player;
		}

		/// <summary>The event quest's raid, from its cell's raid button (the quest cleared with three medals): the keys short
		/// of its cost are offered for gems, bought on the server, and the sortie opens as a raid.</summary>
		[Fact]
		public void AQuestsRaidBuysTheMissingKeysForGemsAndOpensTheRaidSortie()
		{
			var player = IntoEventQuestRaid(1, out int cp);
			Accept();
			TestBoot.RunUntil(seen => SortieSelectWindow.Instance != null, 600);
			Assert.NotNull(SortieSelectWindow.Instance);
			Assert.True(GameWork.s_map_start_data.m_is_quest_raid);
			// The one key short is bought at the server's key price.
			Assert.Equal(2, player.ItemNum(90, 0));
			Assert.Equal(cp - 10, player.Cp);
		}

		/// <summary>The event quest's raid with its two keys held, under a stamina campaign for the event series (60%): the
		/// sortie opens with none bought, its recommended deck started, the raid's battle is reached, the server takes the
		/// two keys and the quest's stamina as the client asks it, the campaign's, and the raid ends back on the event map,
		/// its end sent (the win's gold given), the stamina left shown.</summary>
		[Fact]
		public void ARaidWithItsKeysHeldStartsAndSpendsThem()
		{
			var player = IntoEventQuestRaid(2, out _);
			RunCampaign(player, CampaignTypeDef.QUEST_REQ_STAMINA_RATE, 60, (int)MapSeries.MapSeriesId.EVENT);
			try { RaidWithItsKeysHeld(player); }
			finally { player.Campaigns.Clear(); }
		}

		// The sortie's helper window once open: its first helper's icon tapped, which starts the battle.
		static void TakeAHelper()
		{
			HeroIcon helper = null;
			TestBoot.RunUntil(seen => (helper = UnityEngine.Object.FindObjectsOfType<SortieHelperCell>().Select(c => c.GetComponentInChildren<HeroIcon>()).FirstOrDefault(i => i != null)) != null, 600);
			Tap(((Component)typeof(IconBase).GetField("m_ui_button", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(helper)).gameObject);
		}

		// The sortie once open: its recommended deck chosen from the auto button; gives its start button.
		static GameObject RecommendedDeckStartButton()
		{
			TestBoot.RunUntil(seen => SortieSelectWindow.Instance != null, 600);
			SortieSelectWindow window = SortieSelectWindow.Instance;
			object Part(string name) => typeof(SortieSelectWindow).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(window);
			TestBoot.RunUntil(seen => Part("m_friend") != null, 600);
			Tap(((Component)Part("m_auto_select_button")).gameObject);
			Host.Frame();
			Tap(((DialogBase)Part("m_auto_select_dialog")).m_noYes.m_btn_accept.gameObject);
			TestBoot.RunUntil(seen => UnityEngine.Object.FindObjectsOfType<DialogBase>().Length == 0 && UserDataManager.Ships.Values.Any(s => s.sortie_index != -1 && s.soldiers.Length > 0), 600);
			return ((Component)Part("m_start_button")).gameObject;
		}

		static void RaidWithItsKeysHeld(Servers.StandInServer.GamePlayer player)
		{
			GameObject start = RecommendedDeckStartButton();
			long gold = player.Gold;
			int stamina = player.Home.Stamina;
			long full = player.Home.StaminaMaxTime;
			Tap(start);
			Assert.Contains("battle", TestBoot.RunUntil(seen => seen.Contains("battle") && player.ItemNum(90, 0) == 0, 1200));
			Assert.Equal(0, player.ItemNum(90, 0));
			Assert.Equal(new[] { "battle", "event_map" }, TestBoot.RunUntil(seen => seen.Contains("event_map") && SceneManager.IsDone, 3000));
			Assert.True(player.Gold > gold);
			Assert.Equal(stamina - QuestUtil.GetBaseQuestByID(4).stamina_cost * 60 / 100, player.Home.Stamina);
			Assert.Equal(player.Home.Stamina, UserDataManager.Param.stamina);
			// The point under way keeps its time: stamina is full that many intervals later.
			Assert.Equal(full + QuestUtil.GetBaseQuestByID(4).stamina_cost * 60 / 100 * Servers.StandInServer.StaminaRecoverySec * 1000L, player.Home.StaminaMaxTime);
			Assert.Equal(player.Home.StaminaMaxTime, UserDataManager.Param.stamina_max_time);
		}

		/// <summary>A treasure hub of the event map, tapped: the ship sails to it, its box is opened on the server (its
		/// quest done, its gold given) and the rewards shown are the reply's.</summary>
		[Fact]
		public void ATreasureHubIsSailedToAndItsBoxOpened()
		{
			var player = TestBoot.IntoHomePort();
			// The test's own calls: the event area is open to the player, its quest 4 cleared (which opens the course to
			// the treasure), the treasure quest 9 accepted, the in-game tutorials done.
			player.Home.Areas.Add(100);
			player.ClearedQuests.Add(4);
			player.AcceptedQuests.Add(9);
			player.IngameTutorial = -1;
			MapBase chart = IntoEventArea("event_map").m_map_func;
			long gold = player.Gold;
			TapHub(chart, 100, 2, true);
			TestBoot.RunUntil(seen => player.ClearedQuests.Contains(9) && UnityEngine.Object.FindObjectsOfType<DialogBase>().Any(), 1200);
			Assert.Contains(9, player.ClearedQuests);
			Assert.Equal(gold + Servers.StandInServer.TreasureGold, player.Gold);
			Assert.Equal(Servers.StandInServer.TreasureGold, GameWork.s_btl_result_data.result_data.win_gold);
		}

		/// <summary>The treasure dialog, opened with its message, shows the message as its body in the alignment asked.</summary>
		[Fact]
		public void TheTreasureDialogShowsItsMessage()
		{
			TestBoot.IntoHomePort();
			var dialog = TreasureDialogMessage.Open(DialogBase.Type.Confirm, "the treasure", "title", "OK", "", null, null, NGUIText.Alignment.Center);
			Assert.Equal(("the treasure", NGUIText.Alignment.Center), (dialog.m_text.text, dialog.m_text.alignment));
		}

		// The dockyard, opened from its icon at the home port, once its lineup is shown.
		static DockyardUI IntoDockyard()
		{
			var (dockyard, icon) = LandmarkIcon(GameDefine.LandmarkType.Dockyard);
			icon.SendMessage("OnClick");
			DockyardUI ui = null;
			TestBoot.RunUntil(seen => (ui = UnityEngine.Object.FindObjectsOfType<DockyardUI>().FirstOrDefault()) != null && UnityEngine.Object.FindObjectsOfType<ScoutCell>().Any(c => c.data != null), 3000);
			Assert.NotNull(ui);
			return ui;
		}

		/// <summary>Under a half-price dockyard campaign, a card is bought holding the discounted points (not the full price):
		/// the server takes the discounted points.</summary>
		[Fact]
		public void UnderADockyardDiscountACardIsBoughtForTheDiscountedPoints()
		{
			var player = TestBoot.IntoHomePort();
			RunCampaign(player, CampaignTypeDef.DOCKYARD_PURCHASE_RATE, 50);
			try
			{
				var slot = player.Home.Lineup[3];
				player.Home.DockyardPoint = UserDataManager.Param.dockyard_point = slot.Price / 2;
				IntoDockyard();
				ScoutCell card = UnityEngine.Object.FindObjectsOfType<ScoutCell>().Single(c => c.data is Scout.DockyardItem item && item.Index == slot.Index);
				Tap(card.gameObject);
				Tap(UnityEngine.Object.FindObjectsOfType<ItemInfoWindow>().Single(w => w.Data == card).m_button.gameObject);
				TestBoot.RunUntil(seen => slot.Sold, 600);
				Assert.True(slot.Sold);
				Assert.Equal(0, player.Home.DockyardPoint);
			}
			finally
			{
				player.Campaigns.Clear();
			}
		}

		/// <summary>While a dockyard group campaign runs for the lineup's cards (category and group 0), each card shows its
		/// campaign mark, and so do the cards of the lineup a reset draws.</summary>
		[Fact]
		public void UnderADockyardGroupCampaignTheResetLineupsCardsShowItsMark()
		{
			var player = TestBoot.IntoHomePort();
			RunCampaign(player, CampaignTypeDef.DOCKYARD_GROUP_RATE, 100);
			try
			{
				DockyardUI ui = IntoDockyard();
				ScoutCell[] cards() => UnityEngine.Object.FindObjectsOfType<ScoutCell>().Where(c => c.data is Scout.DockyardItem).ToArray();
				ScoutCell first = cards()[0];
				Assert.All(cards(), c => Assert.True(c.m_campaign_appearance.gameObject.activeSelf));
				Tap(ui.transform.Find("m_reset_button").gameObject);
				Accept();
				TestBoot.RunUntil(seen => first == null && cards().Length == player.Home.Lineup.Count, 600);
				Assert.Equal(player.Home.Lineup.Count, cards().Length);
				Assert.All(cards(), c => Assert.True(c.m_campaign_appearance.gameObject.activeSelf));
			}
			finally
			{
				player.Campaigns.Clear();
			}
		}

		/// <summary>The dockyard, opened from its icon past the lineup's renewal time: the lineup shown anew, a card bought with
		/// dockyard points, the lineup reset for gems, blueprints exchanged.</summary>
		[Fact]
		public void TheDockyardShowsItsLineupSellsForPointsResetsAndExchanges()
		{
			var player = TestBoot.IntoHomePort();
			// The test's own calls: a card of the lineup sold, its renewal time passed.
			player.Home.Lineup[0].Sold = true;
			player.Home.LineupRefresh = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1;
			DockyardUI ui = IntoDockyard();
			Assert.Equal(player.Home.Lineup.Count, UnityEngine.Object.FindObjectsOfType<ScoutCell>().Count(c => c.data != null));
			// The lineup is renewed next at the reply's time (sent in seconds): in an hour.
			Assert.Equal(TimeUtil.Date2String(DateTime.Now.AddHours(1), TimeUtil.DATE_TYPE.DATE), ui.transform.Find("m_refresh_time").GetComponent<UILabel>().text.Split(' ')[0]);

			// A blueprint's card: its window says the price, its button buys it for dockyard points.
			var slot = player.Home.Lineup[0];
			ScoutCell card = UnityEngine.Object.FindObjectsOfType<ScoutCell>().Single(c => c.data is Scout.DockyardItem item && item.Index == slot.Index);
			int points = player.Home.DockyardPoint;
			Tap(card.gameObject);
			ItemInfoWindow window = UnityEngine.Object.FindObjectsOfType<ItemInfoWindow>().Single(w => w.Data == card);
			Assert.Contains(slot.Price.ToString(), window.m_button_label.text);
			Tap(window.m_button.gameObject);
			TestBoot.RunUntil(seen => !card.IsUsing, 600);
			Assert.Equal(points - slot.Price, player.Home.DockyardPoint);
			Assert.Equal(slot.Num, player.ItemNum(17, slot.ItemId));
			// The screen's points are the server's (the reply's player data is taken in).
			Assert.Equal(player.Home.DockyardPoint, UserDataManager.Param.dockyard_point);
			// ... and the next card, for the points left.
			var next = player.Home.Lineup[1];
			ScoutCell next_card = UnityEngine.Object.FindObjectsOfType<ScoutCell>().Single(c => c.data is Scout.DockyardItem item && item.Index == next.Index);
			Tap(next_card.gameObject);
			Tap(UnityEngine.Object.FindObjectsOfType<ItemInfoWindow>().Single(w => w.Data == next_card).m_button.gameObject);
			TestBoot.RunUntil(seen => !next_card.IsUsing, 600);
			Assert.Equal(points - slot.Price - next.Price, player.Home.DockyardPoint);

			// The reset, confirmed, spends its gems and shows a new lineup.
			int cp = player.Cp;
			Tap(ui.transform.Find("m_reset_button").gameObject);
			Accept();
			TestBoot.RunUntil(seen => UnityEngine.Object.FindObjectsOfType<ScoutCell>().Count(c => c.data != null) == player.Home.Lineup.Count && card == null, 600);
			Assert.Equal(cp - Servers.StandInServer.DockyardResetCp, player.Cp);
			Assert.All(UnityEngine.Object.FindObjectsOfType<ScoutCell>(), c => Assert.True(c.IsUsing));

			// A blueprint bought is exchanged for dockyard points from the exchange list.
			points = player.Home.DockyardPoint;
			int drawings = Enumerable.Range(1, 5).Sum(id => player.ItemNum(17, id));
			Tap(ui.ExchangeButton);
			ItemBoxCell row = null;
			TestBoot.RunUntil(seen => (row = UnityEngine.Object.FindObjectsOfType<ItemBoxCell>().FirstOrDefault(c => c.m_button_2_l.gameObject.activeSelf)) != null, 300);
			Assert.NotNull(row);
			Tap(row.m_button_2_l.gameObject);
			Accept();
			TestBoot.RunUntil(seen => player.Home.DockyardPoint != points, 600);
			Assert.Equal(points + Servers.StandInServer.DockyardPointPerDrawing, player.Home.DockyardPoint);
			// The reply's player data is taken in, the PvP cost kept.
			TestBoot.RunUntil(seen => UserDataManager.Param.dockyard_point == player.Home.DockyardPoint, 600);
			Assert.Equal(Servers.StandInServer.PvPCostMax, UserDataManager.Param.pvp_cost_max);
			Assert.Equal(drawings - 1, Enumerable.Range(1, 5).Sum(id => player.ItemNum(17, id)));
		}

		[Fact]
		public void AnAreaIsOpenedOnTheServerAndThenOpenOnTheChart()
		{
			Login("dev-part05-map");
			Assert.False(UserDataManager.Areas.ContainsKey(2));
			var opened = Run(GameOpenAreaRequest.Create(2));
			Assert.True(opened.success);
			UserDataManager.SetUserData(opened.response.user_data);
			// Open on the chart (QuestUtil.IsAreaOpened).
			Assert.True(QuestUtil.IsAreaOpened(2));
		}

		[Fact]
		public void TheServersAreasAreOpenAndBadgesAreBits()
		{
			UserDataManager.SetUserData(new UserData { param = new SvUserParam(), areas = new[] { 1, 2 }, new_badge_flags = (int)(NewBadgeFlags.NewMailBox | NewBadgeFlags.Shop) }, true);
			Assert.True(QuestUtil.IsAreaOpened(2));
			Assert.False(QuestUtil.IsAreaOpened(3));
			Assert.True(UserDataManager.IsBadgeValid(SimBadge.MAIL_BOX));
			Assert.True(UserDataManager.IsBadgeValid(NewBadgeFlags.Shop));
			Assert.False(UserDataManager.IsBadgeValid(NewBadgeFlags.NewPVP));
			// The whole data keeps only the areas it holds.
			UserDataManager.SetUserData(new UserData { param = new SvUserParam(), areas = new[] { 1, 3 } }, true);
			Assert.False(QuestUtil.IsAreaOpened(2));
			Assert.True(QuestUtil.IsAreaOpened(3));
		}
	}
}
