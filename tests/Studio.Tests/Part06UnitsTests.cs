using System;
using System.Diagnostics;
using System.Threading;
using LitJson;
using net.caldeZa.sellaLin;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>Heroes, crew, ships, items, compose and the window base (part 06).</summary>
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

		static string Login(string deviceId)
		{
			DraritixServerRequest.RequestRegisterDeviceId(DraritixServerRequest.StageType.Production, deviceId, "WP", "uuid-" + deviceId, "EN", 2,
				"{\"deviceId\":\"" + deviceId + "\",\"platform\":\"Android\",\"device\":\"TestPhone\"}", out string answer, out _);
			string account = (string)JsonMapper.ToObject(answer)["game_account"];
			Assert.True(Run(GameLoginGameAccountRequest.Create(account, "uuid-" + deviceId, "", "EN", "Android", "TestPhone", "", 2, "", "", 0, "")).success);
			return account;
		}

		/// <summary>The player's data as the game reads it after a call: the reply's user_data taken in whole.</summary>
		static void TakeIn(ServerWebResponse response)
		{
			UserDataManager.SetUserData(response.user_data, true);
		}

		// Job 5: from the home port the item box opens (as the side tab's item button opens it) on
		// the items tab listing the player's gold ticket; its use button spends one through the
		// request, and the cell and the player's gold show the new values.
		[Fact]
		public void TheItemBoxListsAGoldTicketAndUsesIt()
		{
			var player = TestBoot.IntoHomePort();
			int category = (int)ItemTable.ItemCategory.RESOURCE_TICKET_GOLD;
			player.AddItem(category, 500, 2);
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			long gold = UserDataManager.Param.gold;

			ItemBoxWindow box = ItemBoxWindow.CreateAndOpen();
			ItemBoxCell cell = null;
			FramesUntil(() => (cell = Array.Find(box.GetComponentsInChildren<ItemBoxCell>(), c => c.GetItem() != null)) != null);
			Assert.Equal(category, cell.GetItem().category);
			Assert.Equal(2, cell.GetItem().num);

			cell.m_button_2_l.gameObject.SendMessage("OnClick");
			FramesUntil(() => player.ItemNum(category, 500) == 1 && cell.GetItem().num == 1);
			Assert.Equal(gold + 500, player.Gold);

			// The wanted poster tab holds none of the player's items and says so.
			var tabs = box.GetComponent<ScrollListWithTabWindow>();
			tabs.m_toggles[1].gameObject.SendMessage("OnClick");
			Assert.Equal(1, tabs.GetSelectedToggleIndex());
			Assert.Equal(Localization.Get("ITEM_BOX_EMPTY_TEXT_WANTED_POSTER"), tabs.m_center_label.text);
		}

		// Job 7: from the home port the name input window opens (as the options' name button opens
		// it); an empty name cannot be decided, a new one is confirmed in the dialog, sent, and
		// becomes the player's name here and on the server, and the window closes.
		[Fact]
		public void ANameIsCheckedConfirmedAndSentFromTheHomePort()
		{
			var player = TestBoot.IntoHomePort();
			UserNameInputWindow window = UserNameInputWindow.CreateAndOpen();
			var input = Field<UIInput>(window, "m_input");
			var decide = Field<UIButton>(window, "m_button");
			Assert.Equal(UserDataManager.Param.name, input.value);
			Assert.False(decide.isEnabled);
			input.value = "   ";
			Assert.False(decide.isEnabled);

			input.value = "Anne";
			Assert.True(decide.isEnabled);
			decide.gameObject.SendMessage("OnClick");
			DialogBase confirm = null;
			FramesUntil(() => (confirm = Array.Find(UnityEngine.Object.FindObjectsOfType<DialogBase>(), d => d.m_noYes.m_btn_accept.gameObject.activeInHierarchy)) != null);
			confirm.m_noYes.m_btn_accept.gameObject.SendMessage("OnClick");
			FramesUntil(() => window == null);
			Assert.Equal("Anne", UserDataManager.Param.name);
			Assert.Equal("Anne", player.Name);
		}

		// Job 2: from the home port the hero list opens on the player's heroes; each sort button
		// orders them by its key, and a tapped hero's info shows its values and skills.
		[Fact]
		public void TheHeroListSortsByEachKeyAndShowsATappedHerosInfo()
		{
			TestBoot.IntoHomePort();
			foreach (var (hero, level, rarity) in new[] { (3, 20, 3), (2, 5, 5) })
				Assert.True(Run(DbgDbgUserHeroRequest.Create(0, hero, 0, 0, level, rarity, 0, 0, 1, 0, "")).success);
			TakeIn(Run(GameGetUserDataRequest.Create()).response);

			HeroListWindowNew window = HeroListWindowNew.Create();
			window.OpenWindow();
			Host.Frame();
			var sort = Field<FilterTypeButton[]>(Field<SortButton>(window.UseHeroList, "m_sort_button"), "m_filter_button_list");
			int[] SortedBy(SortListHero.HeroSortCondition condition)
			{
				sort[(int)condition].m_toggle.gameObject.SendMessage("OnClick");
				return window.UseHeroList.ListingIcons.ConvertAll(h => h.UserData.hero_id).ToArray();
			}
			Assert.Equal(new[] { 3, 2, 1 }, SortedBy(SortListHero.HeroSortCondition.SORT_CONDITION_HERO_LEVEL));
			Assert.Equal(new[] { 2, 3, 1 }, SortedBy(SortListHero.HeroSortCondition.SORT_CONDITION_HERO_RARITY));
			Assert.Equal(new[] { 1, 2, 3 }, SortedBy(SortListHero.HeroSortCondition.SORT_CONDITION_HERO_ID));
			Assert.Equal(new[] { 1, 3, 2 }, SortedBy(SortListHero.HeroSortCondition.SORT_CONDITION_HERO_GOT));

			var tapped = window.UseHeroList.ListingIcons.Find(h => h.UserData.hero_id == 3);
			Field<UIButton>(tapped.icon, "m_ui_button").gameObject.SendMessage("OnClick");
			SvUserHeroData shown = tapped.UserData;
			Assert.Equal(HeroUtil.GetHeroHpText(shown.hp), Field<UILabel>(window.HeroInfo.Param, "m_hp").text);
			Assert.Equal(HeroUtil.GetHeroLvText(20), Field<UILabel>(window.HeroInfo.Main, "m_level").text);
			var skills = window.HeroInfo.Attachment.SkillList.GetComponentsInChildren<HeroInfoSkillCell>();
			Assert.Contains(BaseDataManager.GetBaseData().heroSkillList[BaseDataManager.GetBaseData().heroList[3].skill_data[0].skill_id].name,
				Array.ConvertAll(skills, c => Field<UILabel>(c, "m_name").text));
		}

		// Job 3: crew are set on board a hero (up to its slot count) and taken off again, each change
		// sent by its request; the crew on board come back in the player's data.
		[Fact]
		public void CrewAreSetOnAHeroAndTakenOffThroughTheirRequests()
		{
			string account = Login("dev-part06-crew");
			var player = TestServers.Server.PlayersByAccount[account];
			foreach (long id in new long[] { 9001, 9002 })
				player.Crews.Add(new System.Collections.Generic.Dictionary<string, object> { ["user_crew_id"] = id, ["user_hero_id"] = 0L, ["crew_id"] = 1, ["level"] = 1, ["rarity"] = 1, ["name"] = "crew" + id });
			TakeIn(Run(GameGetUserDataRequest.Create()).response);
			long hero = new System.Collections.Generic.List<long>(UserDataManager.Heroes.Keys)[0];
			Assert.Equal(1, UserDataManager.Heroes[hero].slot_num);
			Assert.Equal(0, UserDataManager.Crews[9001].user_hero_id);

			var set = Run(GameSetUserCrewRequest.Create(hero, new long[] { 9001 }));
			Assert.True(set.success);
			TakeIn(set.response);
			Assert.Equal(new long[] { 9001 }, Array.ConvertAll(UserDataManager.Soldiers[hero].crew_list, c => c.user_crew_id));
			Assert.Equal(hero, UserDataManager.Crews[9001].user_hero_id);

			// More crew than the hero has slots is refused; the crew on board stay.
			Assert.False(Run(GameSetUserCrewRequest.Create(hero, new long[] { 9001, 9002 })).success);

			var off = Run(GameSetUserCrewRequest.Create(hero, new long[0]));
			Assert.True(off.success);
			TakeIn(off.response);
			Assert.Empty(UserDataManager.Soldiers[hero].crew_list);
			Assert.Equal(0, UserDataManager.Crews[9001].user_hero_id);

			var released = Run(GameReleaseUserCrewRequest.Create(new long[] { 9002 }));
			Assert.True(released.success);
			TakeIn(released.response);
			Assert.False(UserDataManager.Crews.ContainsKey(9002));
		}

		// Job 1: messages shown over the screens come one after another, each for its time.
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
	
		// Runs Host frames until done says so (the stand-in servers answer between frames).
		static void FramesUntil(Func<bool> done, int frames = 3000)
		{
			for (int i = 0; i < frames && !done(); i++) {
				Host.Frame();
				Thread.Sleep(1);
			}
			Assert.True(done(), "not reached in " + frames + " frames");
		}

		// A reference the prefab sets on a component (a serialized field).
		static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
		}

		// Taps a dialog's button as the player does (the button object gets OnClick).
		static void Tap(Component owner, string field)
		{
			var button = (Component)owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
			Assert.True(button.gameObject.activeInHierarchy);
			button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		// Job 1: the home port's queued dialogs come one after another: a start that brings the
		// day's login bonus and the borrowings of the player's hero shows the bonus first, and the
		// notice of the borrowings only once the bonus windows have closed.
		[Fact]
		public void QueuedDialogsComeOneAfterAnother()
		{
			var player = TestBoot.IntoHomePort();
			player.LoginBonusShown = false;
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

			Shown<LoginBonusGotWindow>().DestroyWindow();
			Shown<LoginBonusWindow>().DestroyWindow();
			FramesUntil(() => Notice() != null);
			Assert.True(queue.IsAnyDialogActive);
			Notice().m_confirm.m_btn_accept.gameObject.SendMessage("OnClick");
			FramesUntil(() => !queue.IsAnyDialogActive);
			Assert.Equal(0, player.BorrowedNum);
		}

		// Job 1: a system dialog opened from its prefab (as the program has it) asks with two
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

			Tap(dialog, "m_btn_accept");
			FramesUntil(() => said.Contains("closed"));
			Assert.Equal(new[] { "opened", "yes", "closed" }, said);
			Host.Frame();
			Assert.True(dialog == null);
			Host.Reset();	// the boot scene's objects stop here, before other tests log in
		}

		// Job 1: a content put in the common window (its prefab, as the program has it) is framed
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
