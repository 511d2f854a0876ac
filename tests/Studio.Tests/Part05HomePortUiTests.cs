using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static Studio.Tests.TestBoot;

namespace Studio.Tests
{
	/// <summary>The home port's main buttons (SimMainUI), its side tab (SimMainUITab) and its fleet bar (SimFleetSetUI), tapped as the player taps them.</summary>
	[Collection("Host")]
	public class Part05HomePortUiTests
	{
		static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		// The button as the player taps it, once the buttons have slid in (the build button ignores taps while it slides).
		static void Tap(SimMainUI ui, object button)
		{
			var slide = (TweenPosition)Field(ui, "m_build_tween");
			FramesUntil(() => !slide.enabled);
			GameObject go = (button is UIEventListener[] several) ? several[0].gameObject : (button is PvPButton pvp) ? pvp.m_pvp_button.gameObject
				: (((Component)button).GetComponent<ShopButton>() is ShopButton shop) ? ((Component)Field(shop, "m_button")).gameObject : ((Component)button).gameObject;
			Assert.True(go.activeInHierarchy);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		static void Shown(Type window)
		{
			FramesUntil(() => UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Any(m => window.IsInstanceOfType(m) && m.gameObject.activeInHierarchy));
		}

		// The home port as the sim scene's UI prefab holds it: its main UI loaded with the scene.
		static SimMainUI IntoHomePort()
		{
			TestBoot.IntoHomePort();
			return SimMain.GetSimMain().GetSimUI.m_sim_main_ui;
		}

		// The side tab slides open on its tab button; each of its buttons opens its screen.
		[Theory]
		[InlineData("m_item_box_button", typeof(ItemBoxWindow))]
		[InlineData("m_option_button", typeof(OptionWindow))]
		[InlineData("m_mail_button", typeof(PresentBoxWindow))]
		[InlineData("m_friend_button", typeof(FriendWindow))]
		[InlineData("m_ranking_button", typeof(RankingWindow))]
		[InlineData("m_help_button", typeof(HelpWebView))]
		[InlineData("m_picture_book_button", typeof(PictureBookWebView))]
		[InlineData("m_drama_collection_button", typeof(DramaCollectionWindow))]
		public void TheSideTabsButtonsOpenTheirScreens(string button, Type window)
		{
			SimMainUI ui = IntoHomePort();
			Tap(ui, ui.TabUI.TabButton.GetComponent<UIEventListener>());
			Assert.True(ui.TabUI.m_is_open);
			Tap(ui, Field(ui.TabUI, button));
			Shown(window);
		}

		// The login bonus button shows the calendar of the days received (the player has had day 1).
		[Fact]
		public void TheLoginBonusButtonShowsTheCalendar()
		{
			TestBoot.IntoHomePort().LoginBonusDay = 1;
			SimMainUI ui = SimMain.GetSimMain().GetSimUI.m_sim_main_ui;
			Tap(ui, Field(ui, "m_login_bonus_button"));
			Shown(typeof(LoginBonusWindow));
		}

		// The VIP button shows the player's VIP level.
		[Fact]
		public void TheVipButtonShowsTheVipWindow()
		{
			SimMainUI ui = IntoHomePort();
			Tap(ui, Field(ui.GetComponent<SimNewBadgeManager>(), "m_vip_button"));
			Shown(typeof(SimGoVipInfoWindow));
			Assert.Equal(SimGoVipInfoWindow.UserVipLevel.ToString(), ((UILabel)Field(UnityEngine.Object.FindObjectsOfType<SimGoVipInfoWindow>().Single(), "m_vip_level")).text);
		}

		// With no map series saved the map button opens the default sea chart.
		[Fact]
		public void TheMapButtonGoesToTheMap()
		{
			SimMainUI ui = IntoHomePort();
			PlayerPrefs.DeleteKey("MAP_SERIES");	// (the test's own call: no chart opened on this device)
			Tap(ui, ui.MapButton.GetComponent<UIEventListener>());
			Assert.Contains("map", TestBoot.RunUntil(seen => seen.Contains("map") && SceneManager.IsDone, 3000));
		}

		// Each main button opens its screen: the missions, the guild (a player in none is asked to
		// join one), PvP's battle select, the chat log, the build menu of the ships not placed, and the
		// shop (the button's ShopButton opens it).
		[Theory]
		[InlineData("m_mission_button", typeof(AchievementTabWindow))]
		[InlineData("m_guild_button", typeof(GuildJoinWindow))]
		[InlineData("m_pvp_button", typeof(PvPBattleSelectWindow))]
		[InlineData("m_chat_button", typeof(ChatLogWindow))]
		[InlineData("m_build_button", typeof(SelectTabMenu))]
		[InlineData("m_shop_button", typeof(ShopWindow))]
		public void EachMainButtonOpensItsScreen(string button, Type window)
		{
			SimMainUI ui = IntoHomePort();
			Tap(ui, Field(ui, button));
			Shown(window);
		}

		// The mother ship (in the dock) chosen in the build button's menu is put out on the sea, and the
		// fleet bar's upgrade button opens its window; gives the ship put out.
		static SimShip OpenTheWindowOfTheShipPutOut(SimMainUI ui)
		{
			Tap(ui, Field(ui, "m_build_button"));
			SelectTabItemPart item = null;
			FramesUntil(() => SelectTabMenu.s_select_tab_menu != null && (item = SelectTabMenu.s_select_tab_menu.GetComponentInChildren<SelectTabItemPart>()) != null);
			item.m_item_button.gameObject.SendMessage("OnClick");
			SimShip ship = Assert.Single(FleetSetManager.SimShipList);
			SimMain.GetSimMain().GetSimUI.m_fleet_set_ui.m_upgrade_button.gameObject.SendMessage("OnClick");
			FramesUntil(() => ShipUpgradeInfoWindow.Instance != null);
			return ship;
		}

		// A ship put out on the sea and built there (the window's upgrade) leaves the build button
		// opening its menu again.
		[Fact]
		public void TheBuildButtonOpensItsMenuAgainAfterAShipIsPutOutAndBuilt()
		{
			var player = TestBoot.IntoHomePort();
			SimMainUI ui = SimMain.GetSimMain().GetSimUI.m_sim_main_ui;
			player.AddItem(ItemDef.SHIP_DESIGN_DRAWING, 1, 1);	// the drawing that the mother ship's next level asks (the test's own call)
			SimShip ship = OpenTheWindowOfTheShipPutOut(ui);
			ShipUpgradeInfoWindow.Instance.UpgradeButton.SendMessage("OnClick");
			FramesUntil(() => (int)player.Ships[0]["level"] == 2 && ship.m_ship_level == 2);
			Tap(ui, Field(ui, "m_build_button"));
			FramesUntil(() => SelectTabMenu.s_select_tab_menu != null);
		}

		// The ship's window opened from the home port shows the ship (name, hit points, equipment). An
		// equipment icon opens the object's window, whose upgrade takes the next level's gold and
		// raises the object and the ship's hit points; the second object's next level, asking more gold
		// than is left, is refused as the consume refuses it (the shortage dialog offers gems; declined,
		// nothing is spent).
		[Fact]
		public void TheShipsWindowShowsTheShipAndUpgradesItsEquipmentForGold()
		{
			var player = TestBoot.IntoHomePort();
			OpenTheWindowOfTheShipPutOut(SimMain.GetSimMain().GetSimUI.m_sim_main_ui);
			var part = ShipUpgradeInfoWindow.Instance.GetComponentInChildren<ShipInfoWindowShipPart>();
			Assert.Equal("ship1", ((UILabel)Field(part, "m_ship_name")).text);
			var hp = (UILabel)Field(part, "m_ship_total_hp_value");
			Assert.Equal("300", hp.text);	// its deck's and its gun's at level 1
			ShipObjIcon[] icons = null;
			FramesUntil(() => (icons = (ShipObjIcon[])Field(part, "m_shipobj_icon")) != null);
			var objects = ((System.Collections.Generic.List<object>)player.Ships[0]["objdata"]).Cast<System.Collections.Generic.Dictionary<string, object>>().ToArray();
			var (deck, gun) = (objects[0], objects[1]);
			long gold = player.Gold;
			void Upgrade(int slot)
			{
				FramesUntil(() => SimObjInfoWindow.Instance == null);	// the object's window before has closed
				icons[slot].GetButton().gameObject.SendMessage("OnClick");
				FramesUntil(() => SimObjInfoWindow.Instance != null);
				Assert.Equal((long)objects[slot]["user_ship_obj_id"], SimObjInfoWindow.Instance.m_obj_data.user_ship_obj_id);
				SimObjInfoWindow.Instance.m_upgrade_button.gameObject.SendMessage("OnClick");
			}

			Upgrade(0);
			FramesUntil(() => (int)deck["level"] == 2 && hp.text == "500");
			Assert.Equal((gold - 3000, (int)gold - 3000), (player.Gold, UserDataManager.Param.gold));
			Assert.Equal(2, icons[0].m_level);
			Assert.Equal(2, UserDataManager.Ships[(long)player.Ships[0]["key"]].objdata[0].level);

			Upgrade(1);	// the gun's level 2 asks 3000
			DialogPossessResource offer = null;
			FramesUntil(() => (offer = UnityEngine.Object.FindObjectsOfType<DialogPossessResource>().FirstOrDefault()) != null);
			offer.m_confirm.m_btn_deny.onClick(offer.m_confirm.m_btn_deny.gameObject);
			FramesUntil(() => offer == null);
			Assert.Equal((2, 1, gold - 3000, (int)gold - 3000), ((int)deck["level"], (int)gun["level"], player.Gold, UserDataManager.Param.gold));
		}
	}
}
