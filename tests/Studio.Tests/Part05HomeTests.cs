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
	/// <summary>Part 05: the home port's landmarks, resources, stamina, dockyard; map and quest rules.</summary>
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
		}

		static void Tap(GameObject button) => button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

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

			gold_ship.OnTapEvent();
			Assert.True(buttons.ActionButton.activeSelf);
			Tap(buttons.ActionButton);
			TestBoot.RunUntil(seen => gold_ship.m_build_time > 0, 300);
			Assert.True(landmark.IsBuilding);
			Assert.Equal(gold - Servers.StandInServer.LandmarkGold(1), player.Gold);
			Assert.True(buttons.m_immediate_button.activeSelf);
			Assert.Contains("Lv 1", buttons.m_info_label.text);

			int cp = player.Cp;
			Tap(buttons.m_immediate_button);
			Accept();
			TestBoot.RunUntil(seen => UserDataManager.Landmarks[landmark.Id].level == 2, 300);
			Assert.Equal(2, landmark.Level);
			Assert.True(player.Cp < cp);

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

		/// <summary>The gold ship's icon shows what it holds; a tap takes it in, and leaving the home port sends it.</summary>
		[Fact]
		public void ProductionIsCollectedByTappingTheGoldShipAndSentWhenTheHomePortIsLeft()
		{
			var player = TestBoot.IntoHomePort();
			SimBuilding gold_ship = SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)GameDefine.LandmarkType.ResourceGold);
			SimIcon icon = null;
			TestBoot.RunUntil(seen => (icon = UnityEngine.Object.FindObjectsOfType<SimIcon>().FirstOrDefault(i => i.m_target == gold_ship.gameObject)) != null, 600);
			Assert.NotNull(icon);
			long server_gold = player.Gold;
			int gold = UserDataManager.Param.gold;
			int held = SimFunc.UpdateUserResource((int)RESOURCE_TYPE.GOLD);
			Assert.True(held > 0);

			icon.SendMessage("OnClick");
			Assert.Equal(gold + held, UserDataManager.Param.gold);
			SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)GameDefine.LandmarkType.Dockyard).OnIconTapEvent();
			Assert.Contains("dockyard", TestBoot.RunUntil(seen => seen.Contains("dockyard") && SceneManager.IsDone && player.Gold != server_gold, 600));
			Assert.Equal(server_gold + held, player.Gold);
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
			TestBoot.RunUntil(seen => false, 30);
			Assert.False(player.Home.Landmark(gold_ship.m_landmark_user_id).IsBuilding);
			Assert.Equal(gold, player.Gold);
			Assert.Equal(0f, gold_ship.m_build_time);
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

		[Fact]
		public void StaminaIsRefilledByGemsOrByAPotionAndRefusedWithoutThem()
		{
			var player = Login("dev-part05-stamina");
			Assert.Equal(player.Home.Stamina, UserDataManager.Param.stamina);
			int cp = player.Cp;
			var bought = Run(GamePurchaseProductRequest.Create(1, 0));
			Assert.True(bought.success);
			UserDataManager.SetUserData(bought.response.user_data);
			Assert.Equal(UserDataManager.Param.stamina_max, UserDataManager.Param.stamina);
			Assert.Equal(cp - Servers.StandInServer.StaminaRefillCp, player.Cp);

			player.Home.Stamina = 0;
			player.CpFree = 0;
			player.CpBuy = 0;
			Assert.False(Run(GamePurchaseProductRequest.Create(1, 0)).success);
			Assert.False(Run(GameUseItemRequest.Create(eItemType.EL_STAMINA_POTION, 0, 1)).success);
			player.AddItem(eItemType.EL_STAMINA_POTION, 0, 1);
			Assert.True(Run(GameUseItemRequest.Create((int)ServerItem.IdType.STAMINA_POTION, 0, 1)).success);
			Assert.Equal(player.Home.StaminaMax, player.Home.Stamina);
			Assert.Equal(0, player.ItemNum(eItemType.EL_STAMINA_POTION, 0));
		}

		[Fact]
		public void TheDockyardLineupIsBoughtResetAndPointsExchanged()
		{
			var player = Login("dev-part05-dockyard");
			var lineup = (GameGetDockyardLineupResponse)Run(GameGetDockyardLineupRequest.Create()).response;
			SvUserDockyardItemData item = lineup.dockyard_items.First();
			int points = player.Home.DockyardPoint;

			Assert.True(Run(GamePurchaseDockyardItemRequest.Create(item.index, 0)).success);
			Assert.Equal(points - item.price, player.Home.DockyardPoint);
			Assert.Equal(item.num, player.ItemNum(item.item_type, item.param_id));
			Assert.False(Run(GamePurchaseDockyardItemRequest.Create(item.index, 0)).success);

			var reset = (GameResetUserDockyardLineupResponse)Run(GameResetUserDockyardLineupRequest.Create(0)).response;
			Assert.True(reset.dockyard_items.All(i => i.lineup_id > 0));
			Assert.Equal(lineup.reset_cp, reset.reset_cp);

			// Blueprints go for dockyard points; more than are held is refused.
			int drawings = player.ItemNum(17, item.param_id);
			int before = player.Home.DockyardPoint;
			Assert.False(Run(GameExchageDockyardPointRequest.Create(item.param_id, drawings + 1)).success);
			Assert.True(Run(GameExchageDockyardPointRequest.Create(item.param_id, drawings)).success);
			Assert.Equal(before + Servers.StandInServer.DockyardPointPerDrawing * drawings, player.Home.DockyardPoint);
		}

		[Fact]
		public void AnAreaIsOpenedAndAQuestInItAcceptedThenItsTreasureOpened()
		{
			var player = Login("dev-part05-map");
			Assert.False(UserDataManager.Areas.ContainsKey(2));
			var opened = Run(GameOpenAreaRequest.Create(2));
			Assert.True(opened.success);
			UserDataManager.SetUserData(opened.response.user_data);
			// Opened, not yet seen.
			Assert.False(UserDataManager.Areas[2]);

			var accepted = Run(GameAcceptUserQuestRequest.Create("5"));
			Assert.True(accepted.success);
			UserDataManager.SetUserData(accepted.response.user_data);
			Assert.Equal(1, UserDataManager.Quests[5].is_accepted);

			long gold = player.Gold;
			var treasure = (GameOpenTreasureBoxResponse)Run(GameOpenTreasureBoxRequest.Create(5)).response;
			Assert.Equal(Servers.StandInServer.TreasureGold, treasure.result.win_gold);
			Assert.Equal(gold + Servers.StandInServer.TreasureGold, player.Gold);
			UserDataManager.SetUserData(treasure.user_data);
			Assert.Equal(1, UserDataManager.Quests[5].is_cleared);
			// A box whose quest is not accepted is not opened.
			Assert.False(Run(GameOpenTreasureBoxRequest.Create(5)).success);
		}

		[Fact]
		public void TheExpeditionIsResetWhileResetsAreLeftAndASpecialQuestOpens()
		{
			Login("dev-part05-expedition");
			int resets = UserDataManager.Expedition.available_reset_num;
			Assert.True(resets > 0);
			for (int i = 0; i < resets; i++)
			{
				var reset = Run(GameResetUserExpeditionRequest.Create());
				Assert.True(reset.success);
				UserDataManager.SetUserData(reset.response.user_data);
			}
			Assert.Equal(0, UserDataManager.Expedition.available_reset_num);
			Assert.False(Run(GameResetUserExpeditionRequest.Create()).success);

			var special = (GameOpenSpecialQuestResponse)Run(GameOpenSpecialQuestRequest.Create(7)).response;
			Assert.Equal(7, special.quest_id);
			var travel = (GameGetUserTravelEventDataResponse)Run(GameGetUserTravelEventDataRequest.Create()).response;
			Assert.Equal(1, travel.is_info_enable);
			Assert.Equal(Servers.StandInServer.TravelRewardPoint, travel.next_reward.remain_point);
		}

		[Fact]
		public void AreasKeepWhetherTheyWereSeenAndBadgesAreBits()
		{
			UserDataManager.SetUserData(new UserData { param = new SvUserParam(), areas = new[] { 1, 2 }, new_badge_flags = (int)(NewBadgeFlags.NewMailBox | NewBadgeFlags.Shop) }, true);
			Assert.False(UserDataManager.Areas[1]);
			UserDataManager.Areas[1] = true;
			UserDataManager.SetUserData(new UserData { areas = new[] { 1, 2, 3 } });
			Assert.True(UserDataManager.Areas[1]);
			Assert.False(UserDataManager.Areas[3]);
			Assert.True(UserDataManager.IsBadgeValid(SimBadge.MAIL_BOX));
			Assert.True(UserDataManager.IsBadgeValid(NewBadgeFlags.Shop));
			Assert.False(UserDataManager.IsBadgeValid(NewBadgeFlags.NewPVP));
			// The whole data keeps only the areas it holds, each with its seen state.
			UserDataManager.SetUserData(new UserData { param = new SvUserParam(), areas = new[] { 1, 3 } }, true);
			Assert.False(UserDataManager.Areas.ContainsKey(2));
			Assert.True(UserDataManager.Areas[1]);
		}
	}
}
