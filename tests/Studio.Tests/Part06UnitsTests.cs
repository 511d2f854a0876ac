using System;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using net.caldeZa.sellaLin;
using UnityEngine;
using Xunit;
using static Studio.Tests.TestBoot;

namespace Studio.Tests
{
	/// <summary>Heroes, crew, ships, items, compose and the window base.</summary>
	[Collection("Host")]
	public class Part06UnitsTests
	{
		const string GameBase = "https://sim-server.example/socialsv/";

		public Part06UnitsTests()
		{
			_ = TestServers.Server;
			NetworkContext.rootURL = GameBase;
			NetworkContext.commonURL = GameBase;
		}

		static (bool success, ServerWebResponse response) Run(ServerWebRequestFunctions funcs)
		{
			bool? success = null;
			ServerWebResponse response = null;
			new ConnectBase().Request(funcs, (ok, r) => { success = ok; response = r; }, false, true, null, null);
			var clock = Stopwatch.StartNew();
			while (success == null)
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "no answer");
				Host.Frame();
				Thread.Sleep(1);
			}
			return (success.Value, response);
		}

		/// <summary>The player's data as the game reads it after a call: the reply's user_data taken in whole.</summary>
		static void TakeIn(ServerWebResponse response)
		{
			UserDataManager.SetUserData(response.user_data, true);
		}

		// From the home port the item box opens (as the side tab's item button's handler
		// opens it) on the items tab listing each item the player holds: the stamina potion the
		// shop sells and the PvP cost potion ahead of the gold ticket, the grand arena cost potion
		// after. The items tab tapped again stays the one shown, and the gold ticket's use button
		// spends the last one through the request: the server adds its gold and the list shows
		// the potions alone. The wanted poster tab lists the player's
		// poster, named by its hero, too few for it, with where to get more; the drawings tab none (and says so).
		[Fact]
		public void TheItemBoxListsItemsByTabAndUsesAGoldTicket()
		{
			var player = TestBoot.IntoHomePort();
			int category = (int)ItemTable.ItemCategory.RESOURCE_TICKET_GOLD;
			player.AddItem(category, 500, 1);
			player.AddItem(ItemDef.STAMINA_RECOVERY_POTION, 0, 1);
			player.AddItem(ItemDef.HERO_WANTED_POSTER, 10, 1);	// hero 10 asks 3
			player.AddItem(ItemDef.PVP_RECOVERY_POTION, 0, 1);
			player.AddItem(ItemDef.GA_COST_RECOVERY_POTION, 0, 1);
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			long gold = UserDataManager.Param.gold;

			ItemBoxWindow box = ItemBoxWindow.CreateAndOpen();
			ItemBoxCell[] Listed() => Array.FindAll(box.GetComponentsInChildren<ItemBoxCell>(), c => c.GetItem() != null);
			FramesUntil(() => Listed().Length > 0);
			Assert.Equal(new[] { ItemDef.STAMINA_RECOVERY_POTION, ItemDef.PVP_RECOVERY_POTION, category, ItemDef.GA_COST_RECOVERY_POTION }, Array.ConvertAll(Listed(), c => c.GetItem().category));
			Assert.Equal(Localization.Get("ITEM_BOX_BUTTON_USE"), Listed()[1].m_button_text.text);
			Assert.False(Listed()[1].m_button_2_l.gameObject.activeInHierarchy);	// a one-button cell shows no pair
			var tabs = box.GetComponent<ScrollListWithTabWindow>();
			Assert.False(tabs.m_toggle_mark_labels[0].gameObject.activeInHierarchy);	// no mark, no number
			tabs.m_toggles[0].gameObject.SendMessage("OnClick");
			Assert.Equal(0, tabs.GetSelectedToggleIndex());

			Array.Find(Listed(), c => c.GetItem().category == category).m_button_2_l.gameObject.SendMessage("OnClick");
			FramesUntil(() => player.ItemNum(category, 500) == 0 && Listed().Length == 3);
			Assert.Equal(gold + 500, player.Gold);
			Assert.Equal(ItemDef.STAMINA_RECOVERY_POTION, Listed()[0].GetItem().category);

			tabs.m_toggles[1].gameObject.SendMessage("OnClick");
			FramesUntil(() => Listed().Length > 0 && Listed()[0].GetItem().category == ItemDef.HERO_WANTED_POSTER);
			ItemBoxCell poster = Assert.Single(Listed());
			Assert.Equal(10, poster.GetItem().id);
			Assert.Contains(HeroUtil.GetName(10), poster.m_name.text);
			Assert.False(poster.m_button.isEnabled);
			Assert.StartsWith(Localization.Get("ITEM_BOX_BUTTON_GET_METHOD"), poster.m_button_text.text);

			tabs.m_toggles[2].gameObject.SendMessage("OnClick");
			Assert.Equal(2, tabs.GetSelectedToggleIndex());
			Assert.Equal(Localization.Get("ITEM_BOX_EMPTY_TEXT_DRAWING"), tabs.m_center_label.text);
		}

		// The items tab lists the free gacha ticket and the training monkey with their
		// buttons; the ticket's button closes the box and takes the player to the gacha.
		[Fact]
		public void TheItemBoxsFreeGachaTicketGoesToTheGacha()
		{
			var player = TestBoot.IntoHomePort();
			player.AddItem(ItemDef.FREE_GACHA_POINT, 0, 1);
			player.AddItem(ItemDef.MONKEY, 0, 1);
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			ItemBoxWindow box = ItemBoxWindow.CreateAndOpen();
			ItemBoxCell[] Listed() => Array.FindAll(box.GetComponentsInChildren<ItemBoxCell>(), c => c.GetItem() != null);
			FramesUntil(() => Listed().Length == 2);
			Assert.Equal(new[] { Localization.Get("ITEM_BOX_BUTTON_PUB"), Localization.Get("ITEM_BOX_BUTTON_TRAINING") }, Array.ConvertAll(Listed(), c => c.m_button_text.text));
			Listed()[0].m_button.gameObject.SendMessage("OnClick");
			FramesUntil(() => SceneManager.CurrentScene?.name == "gacha" && SceneManager.IsDone);
			Assert.True(box == null);
		}

		// A drawing held shows on the drawings tab against what its ship's next level asks;
		// its use opens the ship's upgrade window, whose upgrade spends the row's gold and drawing
		// and raises the ship; the next level, asking two drawings, is refused with too few.
		[Fact]
		public void TheItemBoxDrawingsTabUpgradesTheShipWithItsDrawings()
		{
			var player = TestBoot.IntoHomePort();
			var ship = player.Ships[0];
			player.AddItem(ItemDef.SHIP_DESIGN_DRAWING, (int)ship["ship_id"], 1);
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			long gold = player.Gold;

			ItemBoxWindow box = ItemBoxWindow.CreateAndOpen();
			var tabs = box.GetComponent<ScrollListWithTabWindow>();
			FramesUntil(() => tabs.m_center_label.text == Localization.Get("ITEM_BOX_EMPTY_TEXT_ITEM"));
			tabs.m_toggles[2].gameObject.SendMessage("OnClick");
			ItemBoxCell cell = null;
			FramesUntil(() => (cell = Array.Find(box.GetComponentsInChildren<ItemBoxCell>(), c => c.GetItem() != null)) != null);
			Assert.Equal(Localization.Get("ITEM_BOX_BUTTON_NUM") + "1/1", cell.m_num.text);
			cell.m_button.gameObject.SendMessage("OnClick");
			FramesUntil(() => ShipUpgradeInfoWindow.Instance != null);
			ShipUpgradeInfoWindow.Instance.UpgradeButton.SendMessage("OnClick");
			FramesUntil(() => (int)ship["level"] == 2 && UserDataManager.Ships[(long)ship["key"]].level == 2);
			Assert.Equal(gold - 200, player.Gold);
			Assert.Equal(0, player.ItemNum(ItemDef.SHIP_DESIGN_DRAWING, (int)ship["ship_id"]));
			Assert.Equal(0, UserDataManager.GetItemData(ItemDef.SHIP_DESIGN_DRAWING, (int)ship["ship_id"]).num);

			var refused = Run(GameUpgradeUserShipRequest.Create((long)ship["key"], 0, 0, 0, 3));
			Assert.Equal(ResCode.LESS_ITEM, refused.response.res_code);
			Assert.Equal(2, (int)ship["level"]);
		}

		// The food ticket's second button uses as many as fit under the cap at once, asked
		// in the dialog: the server adds their food and the list, refreshed, says it is empty.
		[Fact]
		public void TheItemBoxUsesEveryFoodTicketAtOnce()
		{
			var player = TestBoot.IntoHomePort();
			player.AddItem((int)ItemTable.ItemCategory.RESOURCE_TICKET_FOOD, 100, 3);
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			long food = player.Food;
			ItemBoxWindow box = ItemBoxWindow.CreateAndOpen();
			ItemBoxCell ticket = null;
			FramesUntil(() => (ticket = Array.Find(box.GetComponentsInChildren<ItemBoxCell>(), c => c.GetItem() != null)) != null);

			ticket.m_button_2_r.gameObject.SendMessage("OnClick");
			DialogBase confirm = null;
			FramesUntil(() => (confirm = UnityEngine.Object.FindObjectsOfType<DialogBase>().FirstOrDefault()) != null);
			// the dialog shows its own layout's buttons only
			Assert.True(confirm.m_noYes.m_btn_accept.gameObject.activeInHierarchy);
			Assert.DoesNotContain(new[] { confirm.m_yesNo, confirm.m_confirm, confirm.m_system }, d => d.m_btn_accept.gameObject.activeInHierarchy || d.m_btn_deny.gameObject.activeInHierarchy);
			confirm.m_noYes.m_btn_accept.gameObject.SendMessage("OnClick");
			var tabs = box.GetComponent<ScrollListWithTabWindow>();
			FramesUntil(() => tabs.m_center_label.text == Localization.Get("ITEM_BOX_EMPTY_TEXT_ITEM"));
			Assert.Equal(food + 300, player.Food);
			Assert.Equal(0, player.ItemNum((int)ItemTable.ItemCategory.RESOURCE_TICKET_FOOD, 100));
		}

		// A gold ticket that would pass the most gold held asks first; on yes the gold is
		// rounded off at the most, and the next ticket, the gold full, is refused with a message.
		[Fact]
		public void AGoldTicketPastTheMostGoldHeldIsRoundedOff()
		{
			var player = TestBoot.IntoHomePort();
			int category = (int)ItemTable.ItemCategory.RESOURCE_TICKET_GOLD;
			player.AddItem(category, 500, 2);
			player.Gold = Servers.StandInServer.ResourceMax - 200;
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			ItemBoxWindow box = ItemBoxWindow.CreateAndOpen();
			ItemBoxCell ticket = null;
			FramesUntil(() => (ticket = Array.Find(box.GetComponentsInChildren<ItemBoxCell>(), c => c.GetItem() != null)) != null);

			ticket.m_button_2_l.gameObject.SendMessage("OnClick");
			UnityEngine.Object.FindObjectsOfType<DialogBase>().Single().m_yesNo.m_btn_accept.gameObject.SendMessage("OnClick");
			FramesUntil(() => player.ItemNum(category, 500) == 1 && UserDataManager.Param.gold == Servers.StandInServer.ResourceMax);
			Assert.Equal(Servers.StandInServer.ResourceMax, player.Gold);
			ticket.m_button_2_l.gameObject.SendMessage("OnClick");
			Assert.Equal(Localization.Get("ITEM_BOX_WARNING_RESOURCE_TICKET_FULL"), SingletonBase<UIInstantMessage>.Instance.Current);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<DialogBase>());
		}

		// A held press on an item's icon in the item box shows the item's name and how many
		// the player holds in the item info window; the release hides it.
		[Fact]
		public void AHeldPressOnAnItemOfTheItemBoxShowsItsInfo()
		{
			var player = TestBoot.IntoHomePort();
			player.AddItem(ItemDef.STAMINA_RECOVERY_POTION, 0, 2);
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			ItemBoxWindow box = ItemBoxWindow.CreateAndOpen();
			ItemIcon icon = null;
			FramesUntil(() => (icon = box.GetComponentInChildren<ItemIcon>()) != null);
			Assert.DoesNotContain(new[] { "m_animal_num", "m_job_change_num" }, f => Field<UILabel>(icon, f).gameObject.activeInHierarchy);	// a potion's count shows once
			Assert.False(Field<GameObject>(icon, "m_job_change_require_base").activeInHierarchy);	// and no job change count
			icon.m_touch_listenter.onPress(icon.m_touch_listenter.gameObject, true);
			UIResultGetItemWindow info = null;
			FramesUntil(() => (info = UnityEngine.Object.FindObjectsOfType<UIResultGetItemWindow>().FirstOrDefault()) != null);
			Assert.Equal(ItemUtil.GetItemName(ItemDef.STAMINA_RECOVERY_POTION, 0), Field<UILabel>(info, "m_name").text);
			Assert.Equal("×2", Field<UILabel>(info, "m_num").text);
			icon.m_touch_listenter.onPress(icon.m_touch_listenter.gameObject, false);
			Assert.False(info.gameObject.activeSelf);
		}

		// From the home port's options (opened as the side tab's option button opens them)
		// the profile tab's name button opens the name input window; an empty name cannot be
		// decided, a new one is confirmed in the dialog, sent, and becomes the player's name here,
		// on the server (as sent, its leading space kept) and in the profile tab, and the window closes.
		[Fact]
		public void ANameIsCheckedConfirmedAndSentFromTheHomePort()
		{
			var player = TestBoot.IntoHomePort();
			OptionWindow options = OptionWindow.CreateAndOpen();
			Host.Frame();
			options.GetComponent<ScrollListWithTabWindow>().m_toggles[0].gameObject.SendMessage("OnClick");
			OptionContents01 profile = null;
			FramesUntil(() => (profile = UnityEngine.Object.FindObjectsOfType<OptionContents01>().FirstOrDefault()) != null);
			Field<UIEventListener>(profile, "m_username_button").gameObject.SendMessage("OnClick");
			UserNameInputWindow window = Assert.Single(UnityEngine.Object.FindObjectsOfType<UserNameInputWindow>());
			var input = Field<UIInput>(window, "m_input");
			var decide = Field<UIButton>(window, "m_button");
			Assert.Equal(UserDataManager.Param.name, input.value);
			Assert.False(decide.isEnabled);
			input.value = "   ";
			Assert.False(decide.isEnabled);

			input.value = " Anne";	// a leading space stays, as the window sends it
			Assert.True(decide.isEnabled);
			decide.gameObject.SendMessage("OnClick");
			DialogBase confirm = null;
			FramesUntil(() => (confirm = Array.Find(UnityEngine.Object.FindObjectsOfType<DialogBase>(), d => d.m_noYes.m_btn_accept.gameObject.activeInHierarchy)) != null);
			confirm.m_noYes.m_btn_accept.gameObject.SendMessage("OnClick");
			FramesUntil(() => window == null);
			Assert.Equal(" Anne", UserDataManager.Param.name);
			Assert.Equal(" Anne", player.Name);
			Assert.Equal(" Anne", Field<UILabel>(profile, "m_player_name").text);
		}

		// The home port's hero list landmark, tapped, opens the list on the player's heroes;
		// each sort button orders them by its key (a key the list doesn't compare by falls to the
		// heroes' colours), a tapped hero's info shows its values and skills, and the info's arrows
		// show the heroes before and after it in the list.
		[Fact]
		public void TheHeroListSortsByEachKeyAndShowsATappedHerosInfo()
		{
			var player = TestBoot.IntoHomePort();
			foreach (var (hero, level, rarity) in new[] { (3, 20, 3), (2, 30, 5) })
				Assert.True(Run(DbgDbgUserHeroRequest.Create(0, hero, 0, 0, level, rarity, 0, 0, 1, 0, "")).success);
			// hp, atk, cannon skill and interval of the heroes 1, 3 and 2 (as the server holds them).
			foreach (var (h, values) in player.Heroes.Zip(new[] { new[] { 200, 20, 3, 3 }, new[] { 100, 30, 1, 2 }, new[] { 300, 10, 2, 1 } }))
				foreach (var (key, value) in new[] { "hp", "atk", "cannon_skill", "cannon_interval" }.Zip(values))
					h[key] = value;
			HomePortWith(player, GameDefine.LandmarkType.HeroList).OnIconTapEvent();
			HeroListWindowNew window = SimMain.GetSimMain().GetSimUI.m_hero_list_new;
			Assert.True(window.m_full_window.gameObject.activeSelf);
			Host.Frame();

			var sort = Field<FilterTypeButton[]>(Field<SortButton>(window.UseHeroList, "m_sort_button"), "m_filter_button_list");
			int[] SortedBy(SortListHero.HeroSortCondition condition)
			{
				sort[(int)condition].m_toggle.gameObject.SendMessage("OnClick");
				return window.UseHeroList.ListingIcons.ConvertAll(h => h.UserData.hero_id).ToArray();
			}
			var expected = new System.Collections.Generic.Dictionary<SortListHero.HeroSortCondition, int[]>
			{
				[SortListHero.HeroSortCondition.SORT_CONDITION_HERO_LEVEL] = new[] { 2, 3, 1 },
				[SortListHero.HeroSortCondition.SORT_CONDITION_HERO_RARITY] = new[] { 2, 3, 1 },
				[SortListHero.HeroSortCondition.SORT_CONDITION_HERO_ID] = new[] { 1, 2, 3 },
				[SortListHero.HeroSortCondition.SORT_CONDITION_HERO_GOT] = new[] { 1, 3, 2 },
				[SortListHero.HeroSortCondition.SORT_CONDITION_HERO_TYPE] = new[] { 3, 2, 1 },
				[SortListHero.HeroSortCondition.SORT_CONDITION_HERO_HP] = new[] { 2, 1, 3 },
				[SortListHero.HeroSortCondition.SORT_CONDITION_HERO_ATTACK] = new[] { 3, 1, 2 },
				[SortListHero.HeroSortCondition.SORT_CONDITION_HERO_FIRE_SKILL] = new[] { 1, 2, 3 },
				[SortListHero.HeroSortCondition.SORT_CONDITION_HERO_FIRE_INTERVAL] = new[] { 1, 3, 2 },
			};
			Assert.Equal(Enum.GetValues<SortListHero.HeroSortCondition>().Length, expected.Count);
			foreach (var (condition, order) in expected)
				Assert.Equal(condition + ": " + string.Join(",", order), condition + ": " + string.Join(",", SortedBy(condition)));

			// Taps wait for the hero's picture to fade in, as the window does.
			FramesUntil(() => !window.HeroInfo.Param.IsPreviewFading);
			var tapped = window.UseHeroList.ListingIcons.Find(h => h.UserData.hero_id == 3);
			Field<UIButton>(tapped.icon, "m_ui_button").gameObject.SendMessage("OnClick");
			Assert.Equal(tapped.UserData.user_hero_id, window.HeroInfo.SelectedUserHeroID);
			Assert.False(Field<UILabel>(tapped.icon, "m_selected_lbl").gameObject.activeInHierarchy);	// the list picks one: a check, no number
			Assert.Equal(HeroUtil.GetHeroHpText(100), Field<UILabel>(window.HeroInfo.Param, "m_hp").text);
			Assert.Equal(HeroUtil.GetHeroLvText(20), Field<UILabel>(window.HeroInfo.Main, "m_level").text);
			Assert.Equal("Hero 3", Field<UILabel>(window.HeroInfo.Main, "m_name").text);
			var skills = window.HeroInfo.Attachment.SkillList.GetComponentsInChildren<HeroInfoSkillCell>();
			Assert.Contains(BaseDataManager.GetBaseData().heroSkillList[BaseDataManager.GetBaseData().heroList[3].skill_data[0].skill_id].name,
				Array.ConvertAll(skills, c => Field<UILabel>(c, "m_name").text));

			// The info's arrows step through the list in its order (fire interval: 1, 3, 2), round
			// from the last to the first; the info shows the hero stepped to.
			var arrows = Field<HeroInfoArrowButton>(window.HeroInfo, "m_arrow_button");
			foreach (var (button, hero) in new[] { ("m_right_button", 2), ("m_right_button", 1), ("m_left_button", 2) }) {
				Field<GameObject>(arrows, button).SendMessage("OnClick");
				Assert.Equal(window.UseHeroList.ListingIcons.Find(h => h.UserData.hero_id == hero).UserData.user_hero_id, window.HeroInfo.SelectedUserHeroID);
			}
		}

		// Hero icons that open their hero's info (as the box gacha's lineup makes them) share
		// the one info window: each tapped in turn, the last closed, shows its own hero.
		[Fact]
		public void EachHeroIconOfALineupOpensItsHerosInfoInTurn()
		{
			TestBoot.IntoHomePort();
			HeroIcon[] icons = Array.ConvertAll(new[] { 2, 3 }, id => {
				var cell = new GameObject("lineup_cell").AddComponent<GachaBoxLineupIcon>();
				cell.iconNode = cell.transform;
				cell.leftLabel = new GameObject("left").AddComponent<UILabel>();
				cell.Set(new SvGachaLineup { hero_data = new SvGachaHero { hero_id = id, level = 1 }, num_max = 1, num_crnt = 1 }, 0);
				return cell.GetComponentInChildren<HeroIcon>();
			});
			Host.Frame();
			foreach (var (icon, name) in new[] { (icons[0], "Hero 2"), (icons[1], "Hero 3") }) {
				Field<UIButton>(icon, "m_ui_button").gameObject.SendMessage("OnClick");
				Host.Frame();
				HeroInfoWindow window = Assert.Single(UnityEngine.Object.FindObjectsOfType<HeroInfoWindow>());
				Assert.Equal(name, Field<UILabel>(window.Main, "m_name").text);
				window.m_full_window.m_close_button.gameObject.SendMessage("OnClick");
				FramesUntil(() => !window.m_full_window.gameObject.activeSelf);
			}
		}

		// A held press on a skill of the hero info shows the skill's name in its mini
		// window beside the skill; the release puts the window away.
		[Fact]
		public void AHeldPressOnAHerosSkillShowsItInTheMiniWindow()
		{
			TestBoot.IntoHomePort();
			HeroListWindowNew list = HeroListWindowNew.Create();
			list.OpenWindow();
			Host.Frame();
			HeroInfoSkillCell skill = Array.Find(list.HeroInfo.Attachment.SkillList.GetComponentsInChildren<HeroInfoSkillCell>(), c => c.Data.SkillType == HeroInfoSkillType.ActiveSkill);
			HeroInfoSkillMiniWindow mini = list.HeroInfo.Attachment.SkillList.m_mini_window;
			skill.gameObject.SendMessage("OnPress", true);
			Assert.Equal(BaseDataManager.GetBaseData().heroSkillList[skill.Data.SkillOneData.skill_id].name, Field<UILabel>(mini, "m_name").text);
			Assert.NotEqual(1000f, mini.transform.localPosition.y);
			skill.gameObject.SendMessage("OnPress", false);
			Assert.Equal(Vector3.up * 1000, mini.transform.localPosition);
		}

		// The home port started again (as a new process starts it) once the player has a landmark of
		// the type (given on the stand-in server); gives that landmark as the home port shows it.
		static SimBuilding HomePortWith(Servers.StandInServer.GamePlayer player, GameDefine.LandmarkType type)
		{
			player.Home.Landmarks.Add(new Servers.StandInServer.HomeLandmark { Id = 20 + (int)type, LandmarkId = 20 + (int)type, Type = (int)type });
			Host.Reset();
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
			return SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)type);
		}

		// The player's crew (on no hero) taken in, and the hero list opened on the player's heroes.
		static HeroListWindowNew HeroListWithCrew(Servers.StandInServer.GamePlayer player, params long[] crews)
		{
			foreach (long id in crews)
				player.Crews.Add(new System.Collections.Generic.Dictionary<string, object> { ["user_crew_id"] = id, ["user_hero_id"] = 0L, ["crew_id"] = 1, ["level"] = 1, ["rarity"] = 1, ["name"] = "crew" + id });
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			HeroListWindowNew list = HeroListWindowNew.Create();
			list.OpenWindow();
			Host.Frame();
			return list;
		}

		// From the home port the hero list's info opens the crew setting window on the tapped
		// crew slots (as the game opens it); a crew tapped in the list is set on board through the
		// dialog and its request, and with the slot tapped another crew takes its place: the first
		// comes back to the list. The hero's slots show what the server holds; a slot's crew
		// reinforced stays selected.
		[Fact]
		public void CrewAreSetIntoAHerosSlotAndTakenOutFromTheHomePort()
		{
			var player = TestBoot.IntoHomePort();
			HeroListWindowNew list = HeroListWithCrew(player, 9001, 9002);
			var hero = list.UseHeroList.ListingIcons[0];
			Field<UIButton>(hero.icon, "m_ui_button").gameObject.SendMessage("OnClick");
			list.HeroInfo.Attachment.CrewSlot.gameObject.SendMessage("OnClick");
			CrewSettingWindow window = CrewSettingWindow.Instance;
			Assert.True(window != null);
			Assert.Equal(hero.UserData.user_hero_id, window.SelectedUserHeroID);

			CrewIcon[] slots = Field<CrewIcon[]>(window.HeroPart, "m_slot_icons");
			void TapIcon(IconBase icon) => Field<UIButton>(icon, "m_ui_button").gameObject.SendMessage("OnClick");
			void TapListed(long crew) => TapIcon(window.CrewPart.CrewList.Crews.Find(c => c.UserData.user_crew_id == crew).icon);
			void SetOnBoard(long crew)
			{
				Assert.True(window.CrewPart.GetSetButton().isEnabled);
				FramesUntil(() => !Field<TweenPosition>(window.CrewPart, "m_tween_pos").enabled);	// the crew's info slides in
				window.CrewPart.GetSetButton().gameObject.SendMessage("OnClick");
				window.Dialog.GetTutorialSetOkBtn().SendMessage("OnClick");
				FramesUntil(() => slots[0].gameObject.activeSelf && slots[0].UserData?.user_crew_id == crew
					&& !window.CrewPart.CrewList.Crews.Exists(c => c.UserData.user_crew_id == crew));
			}
			TapListed(9001);
			SetOnBoard(9001);
			Assert.Equal(hero.UserData.user_hero_id, (long)player.Crews[0]["user_hero_id"]);

			// The hero's one slot is full: a crew goes on board only into the tapped slot, in place of its crew.
			TapListed(9002);
			Assert.False(window.CrewPart.GetSetButton().isEnabled);
			TapIcon(slots[0]);
			SetOnBoard(9002);
			Assert.Equal(0L, (long)player.Crews[0]["user_hero_id"]);
			Assert.Contains(window.CrewPart.CrewList.Crews, c => c.UserData.user_crew_id == 9001);

			// The tapped slot's crew reinforced for the food the dialog asks stays the selected one, its frame shown.
			TapIcon(slots[0]);
			long food = player.Food, cost = CrewUtil.GetUpgradeCost(9002L);
			Assert.True(cost > 0);
			Field<UIButton>(window.HeroPart, "m_reinforce_button").gameObject.SendMessage("OnClick");
			window.Dialog.GetTutorialReinforceOkBtn().SendMessage("OnClick");
			FramesUntil(() => slots[0].UserData?.level == 2);
			Assert.Equal(food - cost, player.Food);
			Assert.Equal(9002L, window.HeroPart.SelectedUserCrewID);
			Assert.True(Field<GameObject>(slots[0], "m_select_frame").activeSelf);
		}

		// The crew setting window, closed and opened again from the hero list for a hero
		// with no crew, shows that hero's slot empty (not the crew set on the first hero), and a
		// crew goes into it.
		[Fact]
		public void TheCrewWindowOpenedForAnotherHeroShowsItsEmptySlot()
		{
			var player = TestBoot.IntoHomePort();
			Assert.True(Run(DbgDbgUserHeroRequest.Create(0, 3, 0, 0, 20, 3, 0, 0, 1, 0, "")).success);
			HeroListWindowNew list = HeroListWithCrew(player, 9001, 9002);
			void Tap(IconBase icon) => Field<UIButton>(icon, "m_ui_button").gameObject.SendMessage("OnClick");
			CrewSettingWindow window = null;
			CrewIcon[] slots = null;
			foreach (var (hero, crew) in new[] { (0, 9001L), (1, 9002L) }) {
				FramesUntil(() => !list.HeroInfo.Param.IsPreviewFading);
				Tap(list.UseHeroList.ListingIcons[hero].icon);
				list.HeroInfo.Attachment.CrewSlot.gameObject.SendMessage("OnClick");
				window = CrewSettingWindow.Instance;
				slots = Field<CrewIcon[]>(window.HeroPart, "m_slot_icons");
				Assert.Null(slots[0].UserData);
				Assert.Equal("", Field<UILabel>(slots[0], "m_name").text);
				Tap(window.CrewPart.CrewList.Crews.Find(c => c.UserData.user_crew_id == crew).icon);
				FramesUntil(() => !Field<TweenPosition>(window.CrewPart, "m_tween_pos").enabled);
				window.CrewPart.GetSetButton().gameObject.SendMessage("OnClick");
				window.Dialog.GetTutorialSetOkBtn().SendMessage("OnClick");
				FramesUntil(() => slots[0].UserData?.user_crew_id == crew);
				window.m_full_window.m_close_button.gameObject.SendMessage("OnClick");
			}
			Assert.Equal(new[] { list.UseHeroList.ListingIcons[0].UserData.user_hero_id, list.UseHeroList.ListingIcons[1].UserData.user_hero_id },
				player.Crews.ConvertAll(c => (long)c["user_hero_id"]));
		}

		// In the crew setting window the multi select button lets several crew be chosen
		// from the list; the sell button asks, and on yes those crew are let go on the server and
		// leave the list, which goes back to choosing one.
		[Fact]
		public void SeveralCrewAreChosenAndLetGoAtOnce()
		{
			var player = TestBoot.IntoHomePort();
			HeroListWindowNew list = HeroListWithCrew(player, 9001, 9002, 9003);
			list.HeroInfo.Attachment.CrewSlot.gameObject.SendMessage("OnClick");
			CrewSettingWindow window = CrewSettingWindow.Instance;
			CrewSellPart sell = window.CrewPart.SellPart;
			Field<UIButton>(sell, "m_multi_select_button").gameObject.SendMessage("OnClick");
			foreach (long id in new long[] { 9001, 9003 })
				Field<UIButton>(window.CrewPart.CrewList.Crews.Find(c => c.UserData.user_crew_id == id).icon, "m_ui_button").gameObject.SendMessage("OnClick");
			Field<UIButton>(sell, "m_sell_button").gameObject.SendMessage("OnClick");
			UnityEngine.Object.FindObjectsOfType<DialogBase>().Single().m_noYes.m_btn_accept.gameObject.SendMessage("OnClick");
			FramesUntil(() => player.Crews.Count == 1 && window.CrewPart.CrewList.Crews.Count == 1);
			Assert.Equal(9002L, (long)player.Crews[0]["user_crew_id"]);
			Assert.Equal(9002L, window.CrewPart.CrewList.Crews[0].UserData.user_crew_id);
			Assert.Equal(CrewSellPart.SelectMode.None, sell.m_select_mode);
		}

		// From the home port's dockyard landmark the dockyard opens, and its exchange button the ship list, on
		// the drawings tab: a drawing is exchanged for dockyard points through the dialog and its
		// request, and its cell shows one fewer; the ships tab shows one row a kind of ship, with how
		// many the player has and the icon of the highest level; the drawings tab, tapped again, is shown again.
		[Fact]
		public void TheShipListExchangesADrawingAndShowsTheShipsByKind()
		{
			var player = TestBoot.IntoHomePort();
			foreach (var (key, ship, level) in new[] { (9101L, 2, 3), (9102L, 2, 1) })
				player.Ships.Add(new System.Collections.Generic.Dictionary<string, object> { ["key"] = key, ["ship_id"] = ship, ["level"] = level, ["sortie_index"] = 0, ["pos_x"] = 0.0, ["pos_y"] = 0.0, ["soldiers"] = new System.Collections.Generic.List<object>(), ["objdata"] = new System.Collections.Generic.List<object>() });
			player.AddItem(ItemDef.SHIP_DESIGN_DRAWING, 2, 3);
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			int point = player.Home.DockyardPoint;

			SimBuildingManager.m_sim_building.Single(b => b.m_sim_building_type == (int)GameDefine.LandmarkType.Dockyard).OnIconTapEvent();
			DockyardUI dockyard = null;
			FramesUntil(() => SceneManager.CurrentScene.name == "dockyard" && SceneManager.IsDone
				&& (dockyard = UnityEngine.Object.FindObjectsOfType<DockyardUI>().FirstOrDefault()) != null && Field<UIEventListener>(dockyard, "m_exchange_button").onClick != null
				&& Field<System.Collections.Generic.List<ScoutCell>>(dockyard, "m_cells").Count > 0);	// the lineup's reply (it brings the player's data) is in
			Field<UIEventListener>(dockyard, "m_exchange_button").gameObject.SendMessage("OnClick");
			ShipListWindow window = Field<ShipListWindow>(dockyard, "m_ship_list_window");
			ItemBoxCell cell = null;
			FramesUntil(() => (cell = Array.Find(window.GetComponentsInChildren<ItemBoxCell>(), c => c.GetItem() != null)) != null);
			Assert.Equal("ship2", cell.m_name.text);
			cell.m_button_2_l.gameObject.SendMessage("OnClick");
			DialogBase confirm = null;
			FramesUntil(() => (confirm = Array.Find(UnityEngine.Object.FindObjectsOfType<DialogBase>(), d => d.m_yesNo.m_btn_accept.gameObject.activeInHierarchy)) != null);
			confirm.m_yesNo.m_btn_accept.gameObject.SendMessage("OnClick");
			FramesUntil(() => player.ItemNum(ItemDef.SHIP_DESIGN_DRAWING, 2) == 2 && cell.GetItem().num == 2);
			Assert.Equal(point + 10, player.Home.DockyardPoint);

			Field<UIToggle>(Field<ShipListWindow.Toggle[]>(window, "m_toggles")[(int)ShipListWindow.TabType.Ship], "m_toggle").gameObject.SendMessage("OnClick");
			ShipListCell[] rows = null;
			FramesUntil(() => (rows = Array.FindAll(window.GetComponentsInChildren<ShipListCell>(), r => Field<UILabel>(r, "m_name").text != "")).Length == 2);
			Assert.Equal(new[] { "ship1", "ship2" }, Array.ConvertAll(rows, r => Field<UILabel>(r, "m_name").text));
			Assert.Equal(Localization.Get("ITEM_BOX_BUTTON_NUM") + 2, Field<UILabel>(rows[1], "m_num").text);
			Assert.Equal(3, Field<ShipIcon>(rows[1], "m_icon").m_sv_ship_all_data.level);
			Assert.False(cell.gameObject.activeInHierarchy);	// the drawings tab's cell

			// The drawings tab, tapped again, shows the drawings once more.
			Field<UIToggle>(Field<ShipListWindow.Toggle[]>(window, "m_toggles")[(int)ShipListWindow.TabType.Drawing], "m_toggle").gameObject.SendMessage("OnClick");
			Assert.Equal(Localization.Get("DOCKYARD_POINT_EXCHANGE_DRAWING_TITLE"), Field<UILabel>(window, "m_title_label").text);
			Assert.False(Field<UILabel>(Field<ShipListWindow.Toggle[]>(window, "m_toggles")[0], "m_marl_label").gameObject.activeInHierarchy);	// no mark, no number
			Assert.True(Field<GameObject>(window, "m_drawing_root").activeSelf);
			Assert.False(Field<GameObject>(window, "m_ship_root").activeSelf);
			Assert.DoesNotContain(rows, r => r.gameObject.activeInHierarchy);	// the ships tab's rows
		}

		// Ship info: in the sortie window (the PvP menu's defence button opens it, as the game
		// does) a held press on one of the player's ships shows its name, level and hit points in the
		// info window; the release closes it.
		[Fact]
		public void AHeldPressOnAShipOfTheSortieWindowShowsItsInfo()
		{
			Part04BattleTests.IntoDefenceSetting();
			ShipIcon icon = UnityEngine.Object.FindObjectsOfType<ShipIcon>().First(i => i.GetComponent<IconExtend_TouchInfoFrame>() != null);
			icon.m_touch_listenter.onPress(icon.m_touch_listenter.gameObject, true);
			SimpleInfoWindow info = null;
			FramesUntil(() => (info = UnityEngine.Object.FindObjectsOfType<SimpleInfoWindow>().FirstOrDefault()) != null);
			SvShipAllData ship = icon.m_sv_ship_all_data;
			Assert.Equal(BaseDataManager.GetBaseData().shipList[ship.ship_id].ship_name, Field<UILabel>(info, "m_name").text);
			Assert.Equal("Lv." + ship.level + "\n" + Localization.Get("SHIP_INFO_SHIP_TOTAL_HP") + ":" + ShipUtil.CalcHP(ship), Field<UILabel>(info, "m_level").text);
			icon.m_touch_listenter.onPress(icon.m_touch_listenter.gameObject, false);
			Assert.False(info.gameObject.activeSelf);
			Host.Reset();
		}

		// Ships sorted: in the sortie window (from the PvP menu's defence button) the ship
		// sort's level button lays the player's ships out highest level first (ties by colour),
		// its first button by the order they were got, and its hit points button most first.
		[Fact]
		public void TheSortieWindowsShipSortLaysTheShipsOutByLevel()
		{
			var player = TestBoot.IntoHomePort();
			long first = Convert.ToInt64(player.Ships[0]["key"]);	// the ship a new player has (level 1)
			foreach (var (key, level) in new[] { (9101L, 1), (9102L, 3) })
				player.Ships.Add(new System.Collections.Generic.Dictionary<string, object> { ["key"] = key, ["ship_id"] = 2, ["level"] = level, ["sortie_index"] = 0, ["pos_x"] = 0.0, ["pos_y"] = 0.0, ["soldiers"] = new System.Collections.Generic.List<object>(), ["objdata"] = new System.Collections.Generic.List<object>() });
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			SingletonBase<TutorialManager>.Instance.ForceSuspendTutorial();
			var pvp = PvPBattleSelectWindow.Open(null);
			Host.Frame();
			Field<Component>(pvp.PvPMenu, "m_defense_button").gameObject.SendMessage("OnClick");
			FramesUntil(() => SortieSelectWindow.Instance != null);
			Host.Frame();
			var grid = Field<UIGrid>(SortieSelectWindow.Instance, "m_ship_pool_grid");
			var sort = Field<Transform>(SortieSelectWindow.Instance, "m_ship_sort_root").GetComponentsInChildren<FilterTypeButton>();
			long[] Shown() => grid.transform.Cast<Transform>().OrderBy(t => t.localPosition.x).Select(t => t.GetComponent<ShipIcon>().m_sv_ship_all_data.key).ToArray();
			foreach (var (condition, order) in new[] { (SortWorkShip.ShipSortCondition.SORT_CONDITION_SHIP_LEVEL, new[] { 9102L, 9101L, first }), (SortWorkShip.ShipSortCondition.SORT_CONDITION_SHIP_GOT, new[] { first, 9101L, 9102L }),
				(SortWorkShip.ShipSortCondition.SORT_CONDITION_SHIP_HP, new[] { first, 9101L, 9102L }) }) {	// the mother ship's deck first; the others alike (no facilities): by colour
				sort[(int)condition].m_toggle.gameObject.SendMessage("OnClick");
				Host.Frame();
				Assert.Equal(order, Shown());
			}
			Host.Reset();
		}

		// A deck edited: the second grand arena defence deck filled by the setting's auto button
		// (each deck the flagship with its own hero) and opened by its edit button shows in the sortie
		// window that deck alone: the flagship with that deck's hero, not every ship of the fleet.
		[Fact]
		public void AGrandArenaDeckOpenedForEditShowsItsShipAndHero()
		{
			var player = TestBoot.IntoHomePort();
			for (int i = 1; i <= 2; i++)
				player.Heroes.Add(new System.Collections.Generic.Dictionary<string, object>(player.Heroes[0]) { ["user_hero_id"] = 900000L + player.UserId * 10 + i });
			player.Ships.Add(new System.Collections.Generic.Dictionary<string, object> { ["key"] = 9101L, ["ship_id"] = 2, ["level"] = 1, ["sortie_index"] = -1, ["pos_x"] = 0.0, ["pos_y"] = 0.0, ["soldiers"] = new System.Collections.Generic.List<object>(), ["objdata"] = new System.Collections.Generic.List<object>() });
			Host.Reset();	// a restart takes the new heroes and ship in
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());
			var pvp = PvPBattleSelectWindow.Open(null);
			Host.Frame();
			pvp.GAMenu.m_defense_button.gameObject.SendMessage("OnClick");
			var setting = GrandAreanaSettingWindow.Instance;
			Host.Frame();
			Field<UIEventListener>(setting, "m_button_auto").gameObject.SendMessage("OnClick");
			SvSortieShipData deck = Assert.Single(UserDataManager.DeckList[GameDef.DECK_TYPE_GA_DEFENCE][1].deck);

			Field<UIEventListener>(Field<GrandAreanaDeck[]>(setting, "m_deck")[1], "m_button_deck_select").gameObject.SendMessage("OnClick");
			FramesUntil(() => SortieSelectWindow.Instance != null);
			SvShipAllData shown = Assert.Single(Field<System.Collections.IList>(SortieSelectWindow.Instance, "m_selected_object_list").Cast<SortieShip>()).m_sv_ship_all_data;
			Assert.Equal(deck.ship_id, shown.key);
			Assert.Equal(deck.hero_id, shown.soldiers[0].hero.user_hero_id);
			Host.Reset();
		}

		// The home port's training landmark, tapped, opens the compose scene
		// on its top page; the top's job change button goes on to the job change step, whose page
		// alone is shown.
		[Fact]
		public void TheComposeSceneOpensFromTheHomePortAndGoesOnToItsJobChangeStep()
		{
			ComposeMain compose = ComposeFromTheHomePort(TestBoot.IntoHomePort());
			var pages = Field<GameObject[]>(compose, "m_pages");
			Assert.Contains(Field<UILabel>(compose.Top, "m_chara_serif").text, new[] { Localization.Get("COMPOSE_TOP_SERIF_0"), Localization.Get("COMPOSE_TOP_SERIF_1") });

			compose.Top.m_jobchange_button.gameObject.SendMessage("OnClick");
			Assert.Equal(new[] { false, false, false, true }, Array.ConvertAll(pages, p => p.activeSelf));
			Assert.False(compose.Top.gameObject.activeInHierarchy);	// the top page's menu
		}

		// The home port's training landmark tapped (once the home port is ready, as ready says): the
		// compose scene on its top page.
		static ComposeMain ComposeFromTheHomePort(Servers.StandInServer.GamePlayer player, Func<bool> ready = null)
		{
			SimBuilding landmark = HomePortWith(player, GameDefine.LandmarkType.Training);
			FramesUntil(ready ?? (() => true));
			landmark.OnIconTapEvent();
			ComposeMain compose = null;
			FramesUntil(() => SceneManager.CurrentScene.name == "compose" && SceneManager.IsDone && (compose = UnityEngine.Object.FindObjectsOfType<ComposeMain>().FirstOrDefault()) != null);
			FramesUntil(() => compose.Top.m_jobchange_button.onClick != null);
			return compose;
		}

		// A hero of the player's (the test's own call on the stand-in server).
		static System.Collections.Generic.Dictionary<string, object> GiveHero(Servers.StandInServer.GamePlayer player, long id, int heroId, int level, int rarity, int exp = 0)
		{
			var hero = new System.Collections.Generic.Dictionary<string, object> { ["user_hero_id"] = id, ["hero_id"] = heroId, ["personal_id"] = heroId, ["level"] = level, ["rarity"] = rarity, ["exp"] = exp, ["slot_num"] = 1, ["job_level"] = 1 };
			player.Heroes.Add(hero);
			return hero;
		}

		// A listed hero's icon tapped as the player taps it.
		static void TapHero(ComposeIconBase entry)
		{
			Field<UIButton>(entry.icon, "m_ui_button").gameObject.SendMessage("OnClick");
		}

		// The compose scene's training page: a base hero chosen, then two heroes to train it with
		// (the leader may not be one: greyed with its label); OK trains the base, which gains each
		// material's MATERIAL_BASIC_EXP and half its experience: 100 + 100 + 200 / 2 takes it to level 3,
		// and the materials are gone. The page shows the base's new level, hit points and attack; back
		// goes to the top page, and the bar's close to the home port.
		[Fact]
		public void TheTrainingPageTrainsABaseHeroWithMaterialHeroes()
		{
			var player = TestBoot.IntoHomePort();
			var trained = GiveHero(player, 9201, 2, 1, 2);
			GiveHero(player, 9202, 3, 1, 1);
			GiveHero(player, 9203, 4, 2, 1, 200);
			ComposeMain compose = ComposeFromTheHomePort(player);
			compose.Top.m_training_button.gameObject.SendMessage("OnClick");
			var pages = Field<GameObject[]>(compose, "m_pages");
			var page = pages[1].GetComponent<ComposeTraining>();
			var listed = Field<System.Collections.Generic.List<ComposeHeroIcon>>(page, "m_listed");
			TapHero(listed.Single(e => e.UserData.user_hero_id == 9201));
			Assert.DoesNotContain(listed, e => e.UserData.user_hero_id == 9201);
			var leader = listed.Single(e => e.UserData.is_leader == 1);
			Assert.Equal(Localization.Get("HERO_ICON_LEADER"), leader.icon.m_state_label.text);
			TapHero(leader);
			TapHero(listed.Single(e => e.UserData.user_hero_id == 9202));
			TapHero(listed.Single(e => e.UserData.user_hero_id == 9203));
			Assert.Equal(new[] { 0, 1, 2 }, listed.Select(e => e.SelectedNum).OrderBy(n => n));

			Field<UIEventListener>(page, "m_ok_button").gameObject.SendMessage("OnClick");
			FramesUntil(() => !UserDataManager.Heroes.ContainsKey(9202));
			Assert.Equal((300, 3), ((int)trained["exp"], (int)trained["level"]));
			Assert.Equal(new long[] { 9201 }, player.Heroes.Select(h => Convert.ToInt64(h["user_hero_id"])).Where(id => id > 9200));
			Assert.Equal(new[] { leader.UserData.user_hero_id }, listed.Select(e => e.UserData.user_hero_id));
			// hero 2 at rarity 2: (120 + (1200 - 120) / 49 * 2) * 1.1 hit points, (22 + (220 - 22) / 49 * 2) * 1.1 attack
			Assert.Equal("Lv 3\nHP 180\nATK 33", Field<UILabel>(page, "m_base_status").text);
			Assert.Equal((180, 33), (UserDataManager.Heroes[9201].hp, UserDataManager.Heroes[9201].atk));	// the row's stats follow

			Field<UIEventListener>(page, "m_back_button").gameObject.SendMessage("OnClick");
			Assert.Equal(new[] { true, false, false, false }, Array.ConvertAll(pages, p => p.activeSelf));
			UnityEngine.Object.FindObjectsOfType<FullWindow>().Single(w => w.name == "bar_top").m_close_button.gameObject.SendMessage("OnClick");
			FramesUntil(() => SceneManager.CurrentScene.name == "sim" && SceneManager.IsDone && SimMain.GetSimMain()?.IsSceneLoadCompleted() == true);
			Assert.Contains(SimBuildingManager.m_sim_building, b => b.m_sim_building_type == (int)GameDefine.LandmarkType.Training);
		}

		// The compose scene's evolve page: a base at its rarity's level cap chosen (one short of
		// its cap is greyed with its label), then one material, which greys the others (no more
		// material); OK evolves the base: its rarity and evolutions rise, the material is gone, and the
		// page shows its new hit points and attack; back goes to the top page.
		[Fact]
		public void TheEvolvePageEvolvesABaseHeroWithAMaterialHero()
		{
			var player = TestBoot.IntoHomePort();
			var evolved = GiveHero(player, 9301, 5, 30, 2);
			GiveHero(player, 9302, 6, 29, 2);
			GiveHero(player, 9303, 7, 1, 1);
			ComposeMain compose = ComposeFromTheHomePort(player);
			Field<UIEventListener>(compose.Top, "m_initiation_button").gameObject.SendMessage("OnClick");
			var pages = Field<GameObject[]>(compose, "m_pages");
			var page = pages[2].GetComponent<ComposeEvolve>();
			var listed = Field<System.Collections.Generic.List<ComposeHeroIcon>>(page, "m_listed");
			var short_of_cap = listed.Single(e => e.UserData.user_hero_id == 9302);
			Assert.Equal(Localization.Get("HERO_ICON_LEVEL_SHORTAGE"), short_of_cap.icon.m_state_label.text);
			TapHero(short_of_cap);
			Assert.Null(Field<HeroIcon>(page, "m_base"));
			TapHero(listed.Single(e => e.UserData.user_hero_id == 9301));
			TapHero(listed.Single(e => e.UserData.user_hero_id == 9302));
			var other = listed.Single(e => e.UserData.user_hero_id == 9303);
			Assert.Equal(Localization.Get("ICON_NOMORE_MATERIAL"), other.icon.m_state_label.text);
			TapHero(other);
			Assert.Equal(0, other.SelectedNum);

			Field<UIEventListener>(page, "m_ok_button").gameObject.SendMessage("OnClick");
			FramesUntil(() => !UserDataManager.Heroes.ContainsKey(9302));
			Assert.Equal((3, 1), ((int)evolved["rarity"], (int)evolved["evolve_count"]));
			Assert.Equal(3, Field<HeroIcon>(page, "m_base").Rarity);
			// hero 5 at level 30, rarity 3, one evolution: (150 + (1500 - 150) / 49 * 29) * 1.2 * 1.1 hit points, (25 + (250 - 25) / 49 * 29) * 1.2 * 1.1 attack
			Assert.Equal("Lv 30\nHP 1231\nATK 186", Field<UILabel>(page, "m_base_status").text);
			Assert.False(listed.Single(e => e.UserData.user_hero_id == 9303).icon.m_state_label.gameObject.activeSelf);

			Field<UIEventListener>(page, "m_back_button").gameObject.SendMessage("OnClick");
			Assert.Equal(new[] { true, false, false, false }, Array.ConvertAll(pages, p => p.activeSelf));
		}

		// The job change page of the compose scene opened from the home port, with the player's
		// heroes listed.
		static ComposeJobChange JobChangePage(Servers.StandInServer.GamePlayer player, out GameObject[] pages, Func<bool> ready = null)
		{
			ComposeMain compose = ComposeFromTheHomePort(player, ready);
			compose.Top.m_jobchange_button.gameObject.SendMessage("OnClick");
			pages = Field<GameObject[]>(compose, "m_pages");
			return pages[3].GetComponent<ComposeJobChange>();
		}

		// The compose scene's job change page: a hero of the person that the awakening quest won
		// awoke (it brought the job change items), drawn after it in the pub's ten-draw (the gacha's ten
		// heroes in turn), comes awoken and is listed; chosen, it shows its name, its type now and next (a fresh hero's job
		// level 0 with no "+n", the next "+1") and the items its next job level takes (held and needed:
		// one for the first change); OK takes the items, raises the job level, which the
		// page shows next to the one after; the chat's timeline is told of a job change from the high
		// grade level (JOB_CHANGE_HIGH_GRADE_LEVEL, 2) only; back goes to the top page.
		[Fact]
		public void TheJobChangePageChangesAnAwokenHerosJob()
		{
			typeof(ChatViewController).GetField("s_select_channel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, -1);
			var player = Part04BattleTests.WinTheAwakeningQuest();
			var changed = Part07ShopTests.DrawTen(player).Single(h => (int)h["hero_id"] == 1);
			long id = (long)changed["user_hero_id"];
			player.AddItem(ItemDef.JOB_CHANGE_MATERIAL, 1, 1);	// the test's own call: one item more, for a second change
			// (the home port makes the chat's room, where the timeline tells)
			var page = JobChangePage(player, out GameObject[] pages, () => ChatManager.Instance.IsAvaliable && ChatManager.Instance.IsCreatedGroupRomm(ChatViewController.SelectChannel));
			var listed = Field<System.Collections.Generic.List<ComposeHeroIcon>>(page, "m_listed");
			Assert.Equal(2, listed.Single(e => e.UserData.user_hero_id == id).UserData.awakening_type);
			TapHero(listed.Single(e => e.UserData.user_hero_id == id));
			var base_hero = Field<JobChangeBaseHero>(page, "m_base_hero");
			Assert.Equal(HeroUtil.GetName(1), Field<UILabel>(base_hero, "m_hero_name").text);
			Assert.DoesNotContain("+", Field<UICustomLabel>(base_hero, "m_type_before").text);
			Assert.EndsWith("+1", Field<UICustomLabel>(base_hero, "m_type_after").text);
			UILabel Required() => Field<UILabel>(Field<UIGrid>(Field<JobChangeMaterial>(page, "m_material"), "m_icon_root").GetComponentsInChildren<ItemIcon>().Single(), "m_job_change_require_label");
			Assert.Equal("3/1", Required().text);

			Field<UIEventListener>(page, "m_ok_button").gameObject.SendMessage("OnClick");
			FramesUntil(() => UserDataManager.Heroes[id].job_level == 1 && Field<UICustomLabel>(base_hero, "m_type_before").text.EndsWith("+1"));
			Assert.Equal((1, 2), ((int)changed["job_level"], player.ItemNum(ItemDef.JOB_CHANGE_MATERIAL, 1)));
			Assert.Equal("2/2", Required().text);
			Field<UIEventListener>(page, "m_ok_button").gameObject.SendMessage("OnClick");
			FramesUntil(() => (int)changed["job_level"] == 2 && player.ItemNum(ItemDef.JOB_CHANGE_MATERIAL, 1) == 0);
			FramesUntil(() => TestServers.Server.ChatMessages.Any(m => m.UserId == player.UserId && ChatMessageProcessor.ContainsChatTag(m.Msg)));
			Assert.Single(TestServers.Server.ChatMessages, m => m.UserId == player.UserId && ChatMessageProcessor.ContainsChatTag(m.Msg));	// the second change's

			Field<UIEventListener>(page, "m_back_button").gameObject.SendMessage("OnClick");
			Assert.Equal(new[] { true, false, false, false }, Array.ConvertAll(pages, p => p.activeSelf));
		}

		// Refused choices: a hero not awoken is greyed with its label and may not be chosen; an
		// awoken one with too few of the items its next job level takes is labelled so, and OK with it
		// is refused with the same words, the server asked nothing.
		[Fact]
		public void TheJobChangePageRefusesAHeroNotAwokenAndTooFewItems()
		{
			var player = TestBoot.IntoHomePort();
			GiveHero(player, 9501, 3, 1, 3);
			GiveHero(player, 9502, 4, 1, 3)["awakening_type"] = 2;
			player.AddItem(ItemDef.JOB_CHANGE_MATERIAL, 1, 1);
			var page = JobChangePage(player, out _);
			var listed = Field<System.Collections.Generic.List<ComposeHeroIcon>>(page, "m_listed");
			var base_hero = Field<JobChangeBaseHero>(page, "m_base_hero");
			var not_awoken = listed.Single(e => e.UserData.user_hero_id == 9501);
			Assert.Equal(Localization.Get("JOB_CHANGE_NOAWAKE"), not_awoken.icon.m_state_label.text);
			TapHero(not_awoken);
			Assert.Equal(string.Empty, Field<UILabel>(base_hero, "m_hero_name").text);

			var short_of_items = listed.Single(e => e.UserData.user_hero_id == 9502);
			Assert.Equal(Localization.Get("JOB_CHANGE_LESS_MATERIAL"), short_of_items.icon.m_state_label.text);
			TapHero(short_of_items);
			Assert.Equal(HeroUtil.GetName(4), Field<UILabel>(base_hero, "m_hero_name").text);
			Field<UIEventListener>(page, "m_ok_button").gameObject.SendMessage("OnClick");
			Assert.Equal(Localization.Get("JOB_CHANGE_LESS_MATERIAL"), SingletonBase<UIInstantMessage>.Instance.m_label.text);
			Assert.Equal(1, player.ItemNum(ItemDef.JOB_CHANGE_MATERIAL, 1));
		}

		// Messages shown over the screens come one after another, each for its time.
		[Fact]
		public void InstantMessagesShowOneAfterAnother()
		{
			Host.Reset();
			var go = new GameObject("instant_message");
			var label = new GameObject("label").AddComponent<UILabel>();
			label.transform.parent = go.transform;
			var message = go.AddComponent<UIInstantMessage>();
			message.m_label = label;
			Assert.Same(message, SingletonBase<UIInstantMessage>.Instance);

			message.Add("first");
			message.Add("done", ColorType.InstMessage_Accept);
			Assert.Equal("first", label.text);

			Host.Frame(message.m_show_time / 2f);
			Assert.Equal("first", label.text);
			Host.Frame(message.m_show_time);
			Assert.Equal("[00ffff]done[-]", label.text);
			Host.Frame(message.m_show_time + 0.1f);
			Assert.Equal("", message.Current);
			Assert.False(label.gameObject.activeSelf);

			message.Add("again");
			Assert.Equal("again", label.text);
			Assert.True(label.gameObject.activeSelf);
			Host.Reset();
		}

		// The hero, deck and offer data the unit screens read come from the server's user_data:
		// unlocks by category and id, the decks of each type in index order (a partial answer
		// replaces only the types it holds), the offers of one place.
		[Fact]
		public void UnlocksDecksAndOffersAreTakenInFromTheUserData()
		{
			var data = new UserData
			{
				unlocks = new[] { new SvUnlockData { item_category = (int)DataCategoryID.HERO, item_id = 11, param_0 = "2" } },
				decks = new[]
				{
					new SvDeckData { type = (int)HeroDeck.DeckMode.GA, index = 2, deck = new[] { new SvSortieShipData { hero_id = 7 } } },
					new SvDeckData { type = (int)HeroDeck.DeckMode.GA, index = 1, deck = new SvSortieShipData[0] },
					new SvDeckData { type = 1, index = 1, deck = new SvSortieShipData[0] },
				},
				offers = new[] { new SvUserCpShopOfferItem { offer_id = 1, place_id = 1 }, new SvUserCpShopOfferItem { offer_id = 2, place_id = 2 } },
			};
			UserDataManager.SetUserData(data, true);

			Assert.Equal("2", UserDataManager.GetUnlockData((int)DataCategoryID.HERO, 11).param_0);
			Assert.Null(UserDataManager.GetUnlockData((int)DataCategoryID.HERO, 12));
			var ga = UserDataManager.DeckList[(int)HeroDeck.DeckMode.GA];
			Assert.Equal(new[] { 1, 2 }, ga.ConvertAll(d => d.index));
			Assert.Equal(7, ga[1].deck[0].hero_id);
			Assert.Equal(new[] { 1 }, Array.ConvertAll(UserDataManager.GetOffer(InsertionPlaceDef.AGITO), o => o.offer_id));

			UserDataManager.SetUserData(new UserData { decks = new[] { new SvDeckData { type = (int)HeroDeck.DeckMode.GA, index = 1, deck = new SvSortieShipData[0] } } });
			Assert.Single(UserDataManager.DeckList[(int)HeroDeck.DeckMode.GA]);
			Assert.Single(UserDataManager.DeckList[1]);
			Assert.Equal(2, UserDataManager.GetOffer(InsertionPlaceDef.AFTER_PVP)[0].offer_id);
		}
	
		// A reference the prefab sets on a component (a serialized field, its base classes' too).
		static T Field<T>(object owner, string name)
		{
			Type type = owner.GetType();
			while (type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) == null)
				type = type.BaseType;
			return (T)type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
		}

		// Taps a dialog's button as the player does (the button object gets OnClick).
		static void Tap(Component owner, string field)
		{
			var button = (Component)owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
			Assert.True(button.gameObject.activeInHierarchy);
			button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		// The header's leader button, tapped in the home port, lists the heroes who can board
		// the mother ship; the list's sort button lays them out in the order of the key tapped, and
		// its back button closes it; a hero tapped in the list (sailing on another ship) goes on board, leads the
		// fleet and leaves the other ship, and the list closes.
		[Fact]
		public void TheLeaderButtonListsTheHeroesWhoCanBoardTheMotherShip()
		{
			var player = TestBoot.IntoHomePort();
			foreach (var (hero, level, rarity) in new[] { (3, 20, 3), (2, 30, 5) })
				Assert.True(Run(DbgDbgUserHeroRequest.Create(0, hero, 0, 0, level, rarity, 0, 0, 1, 0, "")).success);
			var sailor = player.Heroes.Single(h => (int)h["hero_id"] == 3);	// hero 3 sails on another ship (the test's own call)
			player.Ships.Add(new System.Collections.Generic.Dictionary<string, object>(player.Ships[0]) { ["key"] = 9300L, ["ship_id"] = 2, ["sortie_index"] = 301,
				["soldiers"] = new System.Collections.Generic.List<object> { new System.Collections.Generic.Dictionary<string, object> { ["hero"] = sailor, ["crew_list"] = new System.Collections.Generic.List<object>() } } });
			sailor["user_ship_id"] = 9300L;
			player.Heroes[0]["user_ship_id"] = player.Ships[0]["key"];	// and the first hero on the mother ship
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			var leader = SingletonBase<UIPlayerParameter>.Instance.GetLeaderSetButton;
			Host.Frame();
			leader.GetLeaderButton.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			SelectTabMenu menu = Array.Find(UnityEngine.Object.FindObjectsOfType<SelectTabMenu>(), m => m.name == leader.name + "_tab_menu" && m.gameObject.activeSelf);
			Assert.NotNull(menu);

			int[] Shown() => Array.ConvertAll(Field<SelectTabMenuList>(menu, "m_list").GetComponentsInChildren<SelectTabItemPart>().OrderBy(p => p.transform.localPosition.x).ToArray(), p => p.m_tab_item_data.id);
			var sort = Field<FilterTypeButton[]>(Field<SortButton>(menu, "m_sort_button"), "m_filter_button_list");
			Host.Frame();	// the menu's buttons start
			Assert.Equal(new[] { 2, 3, 1 }, Shown());	// the first key: rarity
			foreach (var (condition, order) in new[] { (SortListHero.HeroSortCondition.SORT_CONDITION_HERO_ID, new[] { 1, 2, 3 }), (SortListHero.HeroSortCondition.SORT_CONDITION_HERO_LEVEL, new[] { 2, 3, 1 }) }) {
				sort[(int)condition].m_toggle.gameObject.SendMessage("OnClick");
				Host.Frame();
				Assert.Equal(order, Shown());
			}
			Field<UIEventListener>(menu, "m_back_button").gameObject.SendMessage("OnClick");	// the back button puts the list away
			FramesUntil(() => menu == null);

			// Opened again, a hero tapped in the list goes on board the mother ship and the list closes.
			leader.GetLeaderButton.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			menu = SelectTabMenu.s_select_tab_menu;
			Host.Frame();
			SelectTabItemPart third = Array.Find(Field<SelectTabMenuList>(menu, "m_list").GetComponentsInChildren<SelectTabItemPart>(), p => p.m_tab_item_data.id == 3);
			Assert.False(Field<UILabel>(third, "m_not_building_label").gameObject.activeInHierarchy);	// a hero is no ship not building
			third.m_item_button.gameObject.SendMessage("OnClick");
			FramesUntil(() => menu == null && player.Formation.TryGetValue("user_hero_id", out string id) && id == third.m_tab_item_data.personal_id.ToString());
			FramesUntil(() => HeroUtil.GetLeaderHeroData()?.hero_id == 3);	// it leads the fleet
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			Assert.Empty(UserDataManager.Ships[9300L].soldiers);	// and has left the ship it sailed on; the first hero has left the mother ship
			Assert.Equal(3, Assert.Single(UserDataManager.Heroes.Values, h => h.user_ship_id == Convert.ToInt64(player.Ships[0]["key"])).hero_id);
		}

		// The home port's queued dialogs come one after another: a start that brings the
		// day's login bonus and the borrowings of the player's hero shows the bonus first, and the
		// notice of the borrowings only once the player has closed the bonus windows.
		[Fact]
		public void QueuedDialogsComeOneAfterAnother()
		{
			var player = TestBoot.IntoHomePort();
			player.LoginBonusDate = DateTime.UtcNow.Date.AddDays(-1);
			player.BorrowedNum = 2;
			Host.Reset();
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
			DialogBase Notice() => Array.Find(UnityEngine.Object.FindObjectsOfType<DialogBase>(), d => d.m_confirm.m_btn_accept.gameObject.activeInHierarchy);
			T Shown<T>() where T : UnityEngine.Object => Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), _ => true);

			var queue = SingletonBase<DialogInsertionManager>.Instance;
			FramesUntil(() => Shown<LoginBonusGotWindow>() != null);
			Assert.True(queue.IsAnyDialogActive);
			for (int i = 0; i < 30; i++) Host.Frame();
			Assert.Null(Notice());

			// The calendar's close button is refused while today's bonus is shown over it; once that
			// is closed with its OK, the calendar closes with its close button.
			LoginBonusWindow calendar = Shown<LoginBonusWindow>();
			void TapClose() => calendar.m_window.m_CloseButtons[0].gameObject.SendMessage("OnClick");
			TapClose();
			Host.Frame();
			Assert.False(calendar.m_window.IsClosing);
			Field<UIEventListener>(Shown<LoginBonusGotWindow>(), "m_ok_button").gameObject.SendMessage("OnClick");
			FramesUntil(() => Shown<LoginBonusGotWindow>() == null && calendar.m_window.EnableCloseButton);
			Assert.Null(Notice());
			TapClose();
			FramesUntil(() => Notice() != null);
			Assert.True(calendar == null);
			Assert.True(queue.IsAnyDialogActive);
			Notice().m_confirm.m_btn_accept.gameObject.SendMessage("OnClick");
			FramesUntil(() => !queue.IsAnyDialogActive);
			Assert.Equal(0, player.BorrowedNum);
		}

		// A system dialog opened from its prefab (as the program has it) asks with two
		// buttons; once its open tween ends it says so, a tap on accept hands the answer back
		// and the dialog closes and goes away.
		[Fact]
		public void ASystemDialogAsksAndHandsTheAnswerBackThenCloses()
		{
			Host.Reset();
			Assert.NotNull(Program.SetUp(typeof(SystemDialog).Assembly));
			// The boot scene's objects without the start of the login scene, whose requests would
			// outlive this test.
			System.Array.Find(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(), m => m is SceneManager).enabled = false;
			Host.Frame();
			var said = new System.Collections.Generic.List<string>();
			SystemDialog dialog = SystemDialog.Open("Sell the ship?", () => said.Add("opened"), () => said.Add("closed"),
				() => said.Add("yes"), "Yes", () => said.Add("no"), "No");
			FramesUntil(() => said.Contains("opened"));
			Assert.True(dialog != null);
			Assert.False(Field<UIEventListener>(dialog, "m_btn_long").gameObject.activeInHierarchy);	// two buttons, not the long one

			Tap(dialog, "m_btn_accept");
			FramesUntil(() => said.Contains("closed"));
			Assert.Equal(new[] { "opened", "yes", "closed" }, said);
			Host.Frame();
			Assert.True(dialog == null);
			Host.Reset();	// the boot scene's objects stop here, before other tests log in
		}

		// A content put in the common window (its prefab, as the program has it) is framed
		// by it; the window finishes opening only when its tweens end, and a close plays them back
		// before it says it is closed.
		[Fact]
		public void AWindowFramesItsContentOpensAndCloses()
		{
			Host.Reset();
			Assert.NotNull(Program.SetUp(typeof(WindowBase).Assembly));
			System.Array.Find(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(), m => m is SceneManager).enabled = false;
			Host.Frame();
			var content = new GameObject("hero_info").AddComponent<UILabel>();
			Assert.Same(content, WindowBase.Create<UILabel>(content.gameObject, UIManager.GetAnchorTransform(PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center)));
			WindowBase window = NGUITools.FindInParents<WindowBase>(content.gameObject);
			Assert.True(window != null);
			var said = new System.Collections.Generic.List<string>();
			window.OpenedDelegate = () => said.Add("opened");
			window.ClosedDelegate = () => said.Add("closed");

			window.Open();
			FramesUntil(() => said.Contains("opened"));
			window.Close();
			Assert.True(window.IsClosing);
			FramesUntil(() => said.Contains("closed"));
			Assert.Equal(new[] { "opened", "closed" }, said);
			Host.Reset();
		}
}
}
