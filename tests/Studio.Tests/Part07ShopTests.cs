using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using LitJson;
using net.caldeZa.sellaLin;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>Gacha, shops, in-app purchase, lucky wheel, presents, login bonus, campaigns.</summary>
	[Collection("Host")]
	public class Part07ShopTests
	{
		const string GameBase = "https://sim-server.example/socialsv/";

		public Part07ShopTests()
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
			var clock = Stopwatch.StartNew();
			while (success == null)
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "no answer");
				Host.Frame();
				Thread.Sleep(1);
			}
			return (success.Value, response);
		}

		/// <summary>A game account from the account server, logged in on the game server.</summary>
		static Servers.StandInServer.GamePlayer Login(string deviceId)
		{
			DraritixServerRequest.RequestRegisterDeviceId(DraritixServerRequest.StageType.Production, deviceId, "WP", "uuid-" + deviceId, "EN", 2,
				"{\"deviceId\":\"" + deviceId + "\",\"platform\":\"Android\",\"device\":\"TestPhone\"}", out string answer, out _);
			string account = (string)JsonMapper.ToObject(answer)["game_account"];
			Assert.True(Run(GameLoginGameAccountRequest.Create(account, "uuid-" + deviceId, "", "EN", "Android", "TestPhone", "", 2, "", "", 0, "")).success);
			return TestServers.Server.PlayersByAccount[account];
		}

		/// <summary>Stands for the premium reveal: keeps what it was given to play.</summary>
		class RevealSeen : IGachaDirectionPlayer_Premium
		{
			public SvUserHeroData[] Heroes;
			public SvUnlockData[] Unlocks;
			public bool IsPlaying => false;
			public void Play(GameGachaExecResponse resp) { }
			public void Play(SvUserHeroData[] heroes, SvUnlockData[] new_flags) { Heroes = heroes; Unlocks = new_flags; }
			public void SetEndEvent(Action callback) { }
		}

		[Fact]
		public void TheTutorialDrawAddsItsHeroAsTemporaryAndPlaysTheReveal()
		{
			Login("dev-part07-gacha-tutorial");
			var go = new GameObject("gacha_tutorial");
			var page = go.AddComponent<GachaPage_Tutorial>();
			page.m_gacha_button = UIEventListener.Get(new GameObject("gacha_button"));
			var reveal = new RevealSeen();
			page.SetDirection(reveal);
			Host.Frame();

			page.m_gacha_button.onClick(page.m_gacha_button.gameObject);
			var clock = Stopwatch.StartNew();
			while (reveal.Heroes == null)
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "no reveal");
				Host.Frame();
				Thread.Sleep(1);
			}

			var hero = reveal.Heroes.Single();
			Assert.Equal(-1, hero.user_hero_id);
			Assert.Same(hero, UserDataManager.Heroes[-1]);
			var unlock = reveal.Unlocks.Single();
			Assert.Equal((int)ShopCategory.HERO, unlock.item_category);
			Assert.Equal(hero.hero_id, unlock.item_id);
			Assert.Equal("-1", unlock.param_0);
		}

		static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
		}

		/// <summary>Clicks the banner and reads the page that the notice window opens; a message from the page closes it.</summary>
		static string ClickBanner(UIEventListener banner)
		{
			banner.onClick(banner.gameObject);
			Host.Frame(0f);
			var page = UnityEngine.Object.FindObjectsOfType<WebViewObject>().Single();
			string url = page.Url;
			page.SendMessageFromPage("close");
			UnityEngine.Object.Destroy(page.gameObject);
			Host.Frame(0f);
			return url;
		}

		// The home port's banner (the base data's rotation banners of the home port's group)
		// shows each banner in turn with its image from the banner server, holds while pressed, and
		// a click opens the banner's page in the notice window.
		[Fact]
		public void TheHomePortsRotationBannerShowsEachBannerInTurnAndOpensItsPage()
		{
			TestBoot.IntoHomePort();
			var rotation = Shown<RotationBanner>();
			var listener = Field<UIEventListener>(rotation, "m_event");
			var texture = Field<UITexture>(rotation, "m_texture");
			string page = NetworkContext.bannerWebURL;
			Until(() => texture.mainTexture != null, "no banner shown");
			var first = texture.mainTexture;
			Assert.Equal(page + "home_a.html", ClickBanner(listener));
			Until(() => texture.mainTexture != first && texture.mainTexture != null, "the second banner never came");
			Assert.Equal(page + "home_b.html", ClickBanner(listener));
			listener.onPress(listener.gameObject, true);
			for (int i = 0; i < 50; i++) Host.Frame(0.1f);
			Assert.Equal(page + "home_b.html", ClickBanner(listener));
			listener.onPress(listener.gameObject, false);
			Until(() => texture.mainTexture == first, "the first banner did not come again");
			Assert.Equal(page + "home_a.html", ClickBanner(listener));
		}

		static ShopOfferItemCell NewOfferCell()
		{
			var go = new GameObject("offer_cell");
			go.SetActive(false);
			var cell = go.AddComponent<ShopOfferItemCell>();
			cell.m_message = go.AddComponent<UILabel>();
			cell.m_dl_texture = go.AddComponent<WWWTexture>();
			Set(cell.m_dl_texture, "m_texture", go.AddComponent<UITexture>());
			cell.m_button = UIEventListener.Get(new GameObject("buy_button"));
			cell.m_btn_label = new GameObject("buy_label").AddComponent<UICustomLabel>();
			cell.m_spinner = new GameObject("spinner");
			go.SetActive(true);
			return cell;
		}

		[Fact]
		public void AnOfferCanBeBoughtOnlyOnceItsBannerIsLoaded()
		{
			string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "part07-offer-banners");
			System.IO.Directory.CreateDirectory(dir);
			System.IO.File.WriteAllBytes(System.IO.Path.Combine(dir, "offer_a.png"), new byte[] { 0x89, 0x50, 0x4e, 0x47 });
			NetworkContext.bannerAssetURL = new Uri(dir + "/").AbsoluteUri;

			var offer = new SvUserCpShopOfferItem { uniq_id = 7, product_id = "cp_100", img_name = "offer_a", message = "Today only", btn_msg = "Buy" };
			var cell = NewOfferCell();
			ShopOfferItemCell clicked = null;
			cell.Set(offer, c => clicked = c);
			Assert.False(cell.m_button.gameObject.activeSelf);
			var clock = Stopwatch.StartNew();
			while (!cell.m_button.gameObject.activeSelf)
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "the banner never loaded");
				Host.Frame();
				Thread.Sleep(1);
			}
			Assert.False(cell.m_spinner.activeSelf);
			Assert.Equal("Today only", cell.m_message.text);
			cell.m_button.onClick(cell.m_button.gameObject);
			Assert.Same(cell, clicked);
			Assert.Same(offer, clicked.Data);

			var missing = NewOfferCell();
			missing.Set(new SvUserCpShopOfferItem { img_name = "no_such_banner", message = "never" }, c => clicked = null);
			for (int i = 0; i < 30; i++)
			{
				Host.Frame();
				Thread.Sleep(1);
			}
			Assert.False(missing.m_button.gameObject.activeSelf);
			Assert.True(missing.m_spinner.activeSelf);
			Assert.Equal(string.Empty, missing.m_message.text);
		}

		/// <summary>Runs frames (the game already started) until done holds.</summary>
		static void Until(Func<bool> done, string what)
		{
			var clock = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), what);
				Host.Frame();
				Thread.Sleep(1);
			}
		}

		static T Shown<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().SingleOrDefault();

		/// <summary>The player starts the game again (the same day unless the stand-in server's clock says otherwise).</summary>
		static void Restart()
		{
			Host.Reset();
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone
				&& SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
			Assert.NotNull(SimMain.GetSimMain());
		}

		// On a new day's start (the eighth, which begins the week's calendar again) the home
		// port's queue fetches the bonus, opens the calendar (each day's reward counted) and the got window, and the bonus lands
		// in the presents; an event's login bonus due comes next in its own window, its reward in the
		// presents too; a start later that day asks nothing; the event's next day brings its next day's.
		[Fact]
		public void TheLoginBonusAndTheEventLoginBonusAreShownAndReceivedOnceADay()
		{
			var player = TestBoot.IntoHomePort();
			player.LoginBonusDate = DateTime.UtcNow.Date.AddDays(-1);
			player.LoginBonusDay = 7;
			player.EventLoginBonusDue = true;
			int day = player.LoginBonusDay, presents = player.Presents.Count;
			Restart();
			Until(() => Shown<LoginBonusGotWindow>() != null, "no bonus window");
			// Each day of the calendar shows its reward's count.
			Assert.Equal(Enumerable.Repeat("×1", 7), Shown<LoginBonusWindow>().GetComponentsInChildren<ItemIconLoginBonus>().Select(d => Field<UILabel>(d, "m_login_num").text));
			// ... and none the fixed drop mark of a quest's drops.
			Assert.DoesNotContain(Shown<LoginBonusWindow>().GetComponentsInChildren<ItemIconLoginBonus>(), d => Field<GameObject>(d, "m_fixed_drop_obj").activeInHierarchy);
			Assert.Equal(day + 1, player.LoginBonusDay);
			Assert.Equal(presents + 1, player.Presents.Count);
			Assert.Equal(1, LoginBonus.received_bonus.seq_no);
			Assert.False(LoginBonus.IsDone());
			Assert.Null(Shown<EventLoginBonusWindow>());
			Shown<LoginBonusGotWindow>().DestroyWindow();
			Shown<LoginBonusWindow>().DestroyWindow();
			Assert.True(LoginBonus.IsDone());

			Until(() => Shown<EventLoginBonusWindow>() != null, "no event bonus window");
			var window = Shown<EventLoginBonusWindow>();
			Assert.Equal("3 days", Field<UILabel>(window, "m_time_text").text);
			Assert.Equal(presents + 2, player.Presents.Count);
			window.DestroyWindow();
			Until(() => !SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive, "the queue goes on after the event bonus");

			Restart();
			Until(() => !SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive, "the queue goes on");
			Assert.Null(Shown<LoginBonusWindow>());
			Assert.Null(Shown<EventLoginBonusWindow>());
			Assert.Equal(day + 1, player.LoginBonusDay);
			Assert.Equal(presents + 2, player.Presents.Count);

			// The home port's calendar button shows the event's calendar again, then the day's.
			var calendar = Field<UIEventListener>(Shown<SimMainUI>(), "m_login_bonus_button");
			calendar.onClick(calendar.gameObject);
			Until(() => Shown<EventLoginBonusWindow>() != null, "the event's calendar is not shown again");
			Assert.Equal("3 days", Field<UILabel>(Shown<EventLoginBonusWindow>(), "m_time_text").text);
			Shown<EventLoginBonusWindow>().DestroyWindow();
			Until(() => Shown<LoginBonusWindow>() != null, "the day's calendar is not shown again");
			Shown<LoginBonusWindow>().DestroyWindow();

			// The event's second day brings its second day's reward.
			player.EventLoginBonusDate = player.EventLoginBonusDate.AddDays(-1);
			Restart();
			Until(() => Shown<EventLoginBonusWindow>() != null, "no event bonus on its second day");
			Assert.Equal(2, SimMainUI.m_login_bonus_data_list.Single().received_bonus.seq_no);
			Assert.Equal(presents + 3, player.Presents.Count);
		}

		static T Field<T>(object target, string field)
		{
			for (Type t = target.GetType(); ; t = t.BaseType)
			{
				var f = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null) return (T)f.GetValue(target);
			}
		}

		// From the home port (the store set up at boot with the game server's product list)
		// a CP pack is bought as an offer buys it: the age is asked first and registered, the
		// purchase goes to the store, which answers unpaid, so nothing is granted; only a purchase
		// the store pays (the test's own call) brings the CP.
		[Fact]
		public void AnInAppPurchaseAsksTheAgeAndGrantsCpOnlyWhenTheStorePays()
		{
			var player = TestBoot.IntoHomePort();
			Until(() => SingletonBase<InAppPurchaseControl>.Instance.IsPrepared(), "the store has no products");
			long cp = player.Cp;
			bool? bought = null;
			new IapPurchaseFacade("cp_100", ok => bought = ok);
			Until(() => Shown<RedistAgeWindow>() != null, "no age asked");
			var age = Shown<RedistAgeWindow>();
			var ok = Field<UIEventListener>(age, "m_button");
			// An emptied year is not taken: the age stays asked and nothing is bought.
			Field<UIInput>(age, "m_input_year").value = "";
			ok.onClick(ok.gameObject);
			Host.Frame();
			Assert.Same(age, Shown<RedistAgeWindow>());
			Assert.Null(bought);
			Field<UIInput>(age, "m_input_year").value = (DateTime.UtcNow.Year - 30).ToString();
			ok.onClick(ok.gameObject);
			Until(() => bought != null, "the purchase never ended");
			Assert.False(bought);
			Assert.Equal(cp, player.Cp);

			bought = null;
			InAppPurchase.PayNextPurchase();
			new IapPurchaseFacade("cp_100", ok => bought = ok);
			Until(() => bought != null, "the paid purchase never ended");
			Assert.True(bought);
			Assert.Equal(cp + 100, player.Cp);
		}

		// The home port's shop button opens the shop with the store's CP packs; a pack
		// tapped and confirmed asks the age and goes to the store, which answers unpaid: the player
		// is told the purchase did not complete and gets nothing; a purchase the store pays (the
		// test's own call) brings the pack's CP and closes the shop.
		[Fact]
		public void TheShopButtonsPackBringsItsCpOnlyWhenTheStorePays()
		{
			var player = TestBoot.IntoHomePort();
			Until(() => SingletonBase<InAppPurchaseControl>.Instance.IsPrepared(), "the store has no products");
			var open = Field<UIEventListener>(Shown<ShopButton>(), "m_button");
			open.onClick(open.gameObject);
			Until(() => UnityEngine.Object.FindObjectsOfType<ShopItemCell>().Length == 2, "the packs are not listed");
			var pack = Field<UIEventListener>(UnityEngine.Object.FindObjectsOfType<ShopItemCell>().Single(c => Field<Shop.ShopItem>(c, "m_item").product_id == "cp_100"), "m_button");
			int cp = player.Cp;
			var before = Dialogs();
			pack.onClick(pack.gameObject);
			Accept(NewDialog<DialogBase>(before, "the pack is not confirmed"));
			Until(() => Shown<RedistAgeWindow>() != null, "no age asked");
			var age = Field<UIEventListener>(Shown<RedistAgeWindow>(), "m_button");
			age.onClick(age.gameObject);
			Until(() => Dialogs().Any(d => d.m_text.text == "SHOP_PURCHASE_UNCOMPLETE"), "the unpaid purchase is not told");
			Assert.Equal(cp, player.Cp);

			InAppPurchase.PayNextPurchase();
			before = Dialogs();
			pack.onClick(pack.gameObject);
			Accept(NewDialog<DialogBase>(before, "the pack is not confirmed again"));
			Until(() => Shown<ShopWindow>() == null, "the shop does not close");
			Assert.Equal(cp + 100, player.Cp);
		}

		/// <summary>Taps the icon of the home port's landmark of that type (handled in the next frame).</summary>
		static void Tap(GameDefine.LandmarkType type)
		{
			SimBuildingManager.m_sim_building.First(b => b.m_sim_building_type == (int)type).Invoke("OnIconTapEvent", 0f);
			Host.Frame();
		}

		/// <summary>Taps the window's all button once it offers what is named, and accepts the dialog it opens.</summary>
		static void TapAllAndAccept(PresentBoxWindow window, string offered)
		{
			Until(() => Field<object>(window, "m_all_recieve_type").ToString() == offered && Field<DialogBase>(window, "m_currentOpenDialog") is null, "the button does not offer " + offered);
			var all = Field<UIButton>(window, "m_all_recieve_btn");
			Assert.True(all.isEnabled);
			all.SendMessage("OnClick");
			var confirm = Field<DialogBase>(window, "m_currentOpenDialog");
			Until(() => confirm.m_noYes.m_btn_accept.gameObject.activeInHierarchy, "no confirm dialog");
			confirm.m_noYes.m_btn_accept.onClick(confirm.m_noYes.m_btn_accept.gameObject);
		}

		// The window the mail button opens lists the player's presents (a hero, crew or ship named as what it holds); one is received by
		// its cell's button, the rest by the all button (its dialog accepted), which then deletes
		// the message left.
		[Fact]
		public void ThePresentBoxReceivesOneThenAllAndDeletesTheMessagesLeft()
		{
			var player = TestBoot.IntoHomePort();
			player.Presents.Clear();
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 900001, Title = "one", Reward = new Servers.StandInServer.GameItem { Category = ItemDef.STAMINA_RECOVERY_POTION, Id = 0, Num = 5 } });
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 900002, Title = "two", Reward = new Servers.StandInServer.GameItem { Category = ItemDef.GACHA_TICKET, Id = 1, Num = 2 } });
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 900004, Title = "hero", Reward = new Servers.StandInServer.GameItem { Category = ItemDef.HERO, Id = 2, Num = 1 } });
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 900005, Title = "crew", Reward = new Servers.StandInServer.GameItem { Category = ItemDef.CREW, Id = 1, Num = 1 } });
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 900006, Title = "ship", Reward = new Servers.StandInServer.GameItem { Category = ItemDef.SHIP, Id = 2, Num = 1 } });
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 900003, Title = "news" });
			int potions = player.ItemNum(ItemDef.STAMINA_RECOVERY_POTION, 0), tickets = player.ItemNum(ItemDef.GACHA_TICKET, 1), heroes = player.Heroes.Count, crews = player.Crews.Count, ships = player.Ships.Count;
			var window = PresentBoxWindow.CreateAndOpen();
			Until(() => window.GetComponentsInChildren<PresentCell>().Count(c => Field<SvPresent>(c, "m_message") != null) == 6, "the presents are not listed");
			var cells = window.GetComponentsInChildren<PresentCell>().Where(c => Field<SvPresent>(c, "m_message") != null).ToArray();
			Assert.Equal(new[] { "one", "two", "hero", "crew", "ship", "news" }, cells.Select(c => Field<UILabel>(c, "m_title").text));
			Assert.Equal(new[] { HeroUtil.GetName(2), Localization.Get("ITEM_CREW"), BaseDataManager.GetSvShipData(2).ship_name }, cells.Skip(2).Take(3).Select(c => Field<UICustomLabel>(c, "m_reward").text));

			var receive = Field<UIButton>(cells[0], "m_receive_btn");
			receive.SendMessage("OnClick");
			Until(() => player.Presents.Count == 5, "the present was not received");
			Assert.Equal(potions + 5, player.ItemNum(ItemDef.STAMINA_RECOVERY_POTION, 0));
			Assert.False(receive.isEnabled);

			TapAllAndAccept(window, "ALL_RECIEVE");
			Until(() => player.Presents.Count == 1, "the presents were not all received");
			Assert.Equal(tickets + 2, player.ItemNum(ItemDef.GACHA_TICKET, 1));
			Assert.Equal(2, (int)player.Heroes.Skip(heroes).Single()["hero_id"]);
			Assert.Equal(1, (int)player.Crews.Skip(crews).Single()["crew_id"]);
			long ship = Convert.ToInt64(player.Ships.Skip(ships).Single()["key"]);
			Until(() => UserDataManager.Ships.TryGetValue(ship, out var held) && held.ship_id == 2, "the ship is not the player's");
			TapAllAndAccept(window, "ALL_DELETE");
			Until(() => player.Presents.Count == 0, "the message was not deleted");
			Assert.False(Field<UIButton>(window, "m_all_recieve_btn").isEnabled);
		}

		// The presents received one by one from their cells, a message too (it holds nothing
		// and is gone), empty the box: the gold, stamina and free gacha point presents are the
		// player's gold, stamina and free gacha points, nothing is listed, the "no present" label
		// shows (not while presents are listed) and the all button has nothing to offer.
		[Fact]
		public void ThePresentBoxIsEmptiedOneByOneFromItsCells()
		{
			var player = TestBoot.IntoHomePort();
			player.Presents.Clear();
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 920001, Title = "news" });
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 920002, Title = "gold", Reward = new Servers.StandInServer.GameItem { Category = ItemDef.GOLD, Id = 0, Num = 500 } });
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 920003, Title = "stamina", Reward = new Servers.StandInServer.GameItem { Category = ItemDef.STAMINA_RECOVERY, Id = 0, Num = 5 } });
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 920004, Title = "points", Reward = new Servers.StandInServer.GameItem { Category = ItemDef.FREE_GACHA_POINT, Id = 0, Num = 10 } });
			player.Home.Stamina = 10;
			long gold = player.Gold;
			int points = player.FreeGachaPoint;
			PresentCell[] Listed(PresentBoxWindow w) => w.GetComponentsInChildren<PresentCell>().Where(c => Field<SvPresent>(c, "m_message") != null).ToArray();
			var window = PresentBoxWindow.CreateAndOpen();
			var none = Field<UILabel>(window, "m_no_present_label").gameObject;
			for (int left = 4; left > 0; left--)
			{
				Until(() => Listed(window).Length == left, "the presents left are not listed");
				Assert.False(none.activeSelf);
				Field<UIButton>(Listed(window)[0], "m_receive_btn").SendMessage("OnClick");
				Until(() => player.Presents.Count == left - 1, "the present was not received");
			}
			Assert.Equal((gold + 500, 15, points + 10), (player.Gold, player.Home.Stamina, player.FreeGachaPoint));
			Until(() => UserDataManager.Param.gold == gold + 500 && UserDataManager.Param.stamina == 15 && UserDataManager.Param.free_gacha_point == points + 10, "the gold, stamina and points are not the player's");
			Until(() => Listed(window).Length == 0 && Field<object>(window, "m_all_recieve_type").ToString() == "NO_PRESENT", "the box is not shown empty");
			Assert.True(none.activeSelf);
			Assert.False(Field<UIButton>(window, "m_all_recieve_btn").isEnabled);
		}

		// The presents a window showed are sent back as read when its close button is
		// tapped (all of them as one list); they stay in the box, unreceived, and show as no longer
		// new when it opens again.
		[Fact]
		public void ThePresentBoxClosedMarksThePresentsShownReadAndReceivesNothing()
		{
			var player = TestBoot.IntoHomePort();
			player.Presents.Clear();
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 910001, Title = "one", Reward = new Servers.StandInServer.GameItem { Category = ItemDef.STAMINA_RECOVERY_POTION, Id = 0, Num = 5 } });
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 910002, Title = "news" });
			int potions = player.ItemNum(ItemDef.STAMINA_RECOVERY_POTION, 0);
			System.Collections.Generic.List<SvPresent> Listed(PresentBoxWindow w) => w.GetComponentsInChildren<PresentCell>().Select(c => Field<SvPresent>(c, "m_message")).Where(m => m != null).ToList();
			var window = PresentBoxWindow.CreateAndOpen();
			Until(() => Listed(window).Count == 2, "the presents are not listed");
			var close = Field<FullWindow>(window, "m_full_window").m_close_button;
			close.onClick(close.gameObject);
			Until(() => player.Presents.All(x => x.Read), "the presents shown are not marked read");
			Assert.Equal(2, player.Presents.Count);
			Assert.Equal(potions, player.ItemNum(ItemDef.STAMINA_RECOVERY_POTION, 0));

			window = PresentBoxWindow.CreateAndOpen();
			Until(() => Listed(window).Count == 2, "the presents are not listed again");
			Assert.All(Listed(window), m => Assert.Equal(0, m.is_new));
		}

		// The pub landmark's icon opens the gacha scene; its premium page shows the pack the
		// game server lists, and its lineup button the pack's lineup; while the player holds a gacha ticket (the pack's second way to pay) its
		// ticket button draws for the ticket; then a draw, confirmed in its dialog, is paid in CP
		// through its request, its reveal plays and then the drawn hero is taken into the player's data.
		[Fact]
		public void ThePubOpensTheGachaAndADrawAddsTheHero()
		{
			var player = TestBoot.IntoHomePort();
			player.AddItem(Servers.StandInServer.GachaTicket, 1, 1);
			var ui = IntoThePub(player);
			var premium = Field<GachaPage_Premium>(ui, "m_gacha_premium");
			Assert.True(premium.gameObject.activeSelf);
			var content = premium.Contents.OfType<GachaContent_Rare>().Single();
			Assert.Equal(1, content.GachaPack.Single().id);
			// Its draw buttons carry no sale badge (no sale).
			Assert.DoesNotContain(new[] { content.m_button_1, content.m_button_10, content.m_button_ticket }, b => b.m_sale_badge.activeInHierarchy);
			// The pack has no free draw: the page does not offer one.
			var free_label = (UILabel)typeof(GachaPageBase).GetField("free_next_recTs_label", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(premium);
			Host.Frame();
			Assert.NotEqual("GACHA_HAVE_FREE_GACHA", free_label.text);

			int cp = player.Cp, heroes = player.Heroes.Count;
			Until(() => content.m_button_ticket.m_button.gameObject.activeSelf && content.m_button_ticket.m_button.onClick != null, "no ticket button");
			// The page's holding label reads the ticket held.
			Assert.EndsWith(" 1", content.m_ticket_possess.text);
			var lineup = Field<UIEventListener>(content, "m_preview_list_btn");
			lineup.onClick(lineup.gameObject);
			var preview = Shown<GachaItemPreviewWindow>();
			Until(() => Field<UITable>(preview.list, "table").enabled, "the pack's lineup is not laid out");
			preview.DestroyWindow();
			content.m_button_ticket.m_button.onClick(content.m_button_ticket.m_button.gameObject);
			Accept(NewDialog<DialogBase>(new DialogBase[0], "no ticket confirm dialog"));
			Until(() => player.Heroes.Count == heroes + 1, "no ticket draw");
			Assert.Equal(0, player.ItemNum(Servers.StandInServer.GachaTicket, 1));
			Assert.Equal(cp, player.Cp);
			var executor = Field<GachaExecutor>(ui, "m_exec");
			Until(() => !executor.IsExecuting && content.m_button_1.m_button.gameObject.activeSelf && UserDataManager.GetItemData(Servers.StandInServer.GachaTicket, 1).num == 0, "the ticket is still offered");

			heroes = player.Heroes.Count;
			var before = Dialogs();
			content.m_button_1.m_button.onClick(content.m_button_1.m_button.gameObject);
			Accept(NewDialog<DialogBase>(before, "no confirm dialog"));
			Until(() => player.Heroes.Count == heroes + 1, "no draw");
			Assert.Equal(cp - Servers.StandInServer.GachaCost, player.Cp);
			long drawn = (long)player.Heroes.Last()["user_hero_id"];
			Until(() => UserDataManager.Heroes.ContainsKey(drawn), "the hero is not the player's");
			Host.Frame();
			Assert.NotEqual("GACHA_HAVE_FREE_GACHA", free_label.text);
		}

		// A pack the server newly lists (of no enable group, as the game server sends them)
		// is added to the paid page in a content of its own when the page is rebuilt from the
		// server's packs, and the page is rebuilt again.
		[Fact]
		public void ARebuildAddsAPackTheServerNewlyLists()
		{
			var ui = IntoThePub(TestBoot.IntoHomePort());
			var premium = Field<GachaPage_Premium>(ui, "m_gacha_premium");
			var known = premium.Contents.SelectMany(c => c.GachaPack).Distinct().ToList();
			var first = known.First(p => p.gacha_type == (int)GachaTypeDef.Premium);
			var added = new SvGachaPack { id = 99, name = "new", banner = first.banner, state_1 = first.state_1, state_2 = first.state_2, gacha_type = first.gacha_type, tab_type = first.tab_type };
			premium.RebuildGacha(known.Append(added).ToArray(), Field<GachaExecutor>(ui, "m_exec"));
			premium.RebuildGacha(known.Append(added).ToArray(), Field<GachaExecutor>(ui, "m_exec"));
			Assert.Contains(premium.Contents, c => c.GachaPack.Select(p => p.id).SequenceEqual(new[] { 99 }));
		}

		// The free page shows the free gacha the game server lists; a draw, confirmed, is
		// paid in free gacha points through its request, its reveal shows the prize and the prize
		// is the player's.
		[Fact]
		public void TheFreePageDrawsForFreeGachaPointsAndAddsThePrize()
		{
			var player = TestBoot.IntoHomePort();
			player.FreeGachaPoint = Servers.StandInServer.FreeGachaCost;
			var prize = Servers.StandInServer.FreeGachaPrize;
			int held = player.ItemNum(prize.Category, prize.Id);
			var free = Field<GachaPage_Free>(IntoThePub(player), "m_gacha_free");
			Assert.True(free.gameObject.activeSelf);
			Assert.False(Field<GameObject>(free, "badge").activeInHierarchy || Field<GameObject>(free, "ev_badge").activeInHierarchy);
			var content = free.Contents.OfType<GachaContent_Free>().Single();
			Assert.Equal(Servers.StandInServer.FreeGachaId, content.GachaPack.Single().id);
			Until(() => content.m_button_single.m_button.onClick != null, "the free draw button does nothing");
			Assert.Equal("free gacha", content.m_title.text);

			content.m_button_single.m_button.onClick(content.m_button_single.m_button.gameObject);
			Accept(NewDialog<DialogBase>(new DialogBase[0], "no confirm dialog"));
			Until(() => player.FreeGachaPoint == 0 && Shown<GachaDirection_Free>() != null, "no free draw");
			Assert.Equal(held + prize.Num, player.ItemNum(prize.Category, prize.Id));
			Until(() => Shown<GachaDirection_Free>() == null, "the reveal does not end");
			Until(() => UserDataManager.GetItemData(prize.Category, prize.Id)?.num == held + prize.Num && UserDataManager.Param.free_gacha_point == 0, "the prize is not the player's");
		}

		// The paid page shows the box gacha the game server lists in a content of its own; a
		// draw, confirmed, takes the box's next hero; its lineup window shows the prize drawn as
		// gone, and its reset, confirmed, fills the box again through its two requests.
		[Fact]
		public void TheBoxGachaDrawsFromItsBoxShowsItsLineupAndIsReset()
		{
			var player = TestBoot.IntoHomePort();
			var ui = IntoThePub(player);
			var box = Field<GachaPage_Premium>(ui, "m_gacha_premium").Contents.OfType<GachaContent_Box>().Single();
			Until(() => box.m_button_ticket.m_button.onClick != null, "the box draw button does nothing");
			int heroes = player.Heroes.Count;
			box.m_button_ticket.m_button.onClick(box.m_button_ticket.m_button.gameObject);
			Accept(NewDialog<DialogBase>(new DialogBase[0], "no confirm dialog"));
			Until(() => player.Heroes.Count == heroes + 1 && box.GachaPack[0].box_gacha.left_num == 2, "no box draw");
			Assert.Equal(2, Convert.ToInt32(player.Heroes.Last()["hero_id"]));

			var lineup_button = Field<UIEventListener>(box, "m_button_box_lineup");
			lineup_button.onClick(lineup_button.gameObject);
			var lineup = Shown<GachaBoxLineupWindow>();
			string[] left = lineup.GetComponentsInChildren<GachaBoxLineupIcon>().Select(i => i.leftLabel.text).ToArray();
			Assert.Equal(new[] { "GACHA_BOX_LEFT_HERO_ZERO", "GACHA_BOX_LEFT_HERO", "GACHA_BOX_LEFT_HERO" }, left);
			Until(() => Field<UIEventListener>(lineup, "reset_button").onClick != null, "the reset button does nothing");
			var reset_button = Field<UIEventListener>(lineup, "reset_button");
			reset_button.onClick(reset_button.gameObject);
			var reset = Shown<GachaBoxResetWindow>();
			var confirm_reset = Field<UIButton>(reset, "m_button_reset");
			Until(() => confirm_reset.gameObject.activeSelf, "no reset preview");
			var before = Dialogs();
			UIEventListener.Get(confirm_reset.gameObject).onClick(confirm_reset.gameObject);
			Accept(NewDialog<DialogBase>(before, "no reset confirm dialog"));
			Until(() => player.BoxDrawn == 0 && box.GachaPack[0].box_gacha.left_num == 3, "the box is not filled again");
		}

		// Once its box is empty, the box gacha's draw button is disabled (the server
		// refuses an empty box's draw too).
		[Fact]
		public void TheBoxGachasDrawButtonIsDisabledOnceItsBoxIsEmpty()
		{
			var player = TestBoot.IntoHomePort();
			player.BoxDrawn = 3;
			var box = Field<GachaPage_Premium>(IntoThePub(player), "m_gacha_premium").Contents.OfType<GachaContent_Box>().Single();
			Until(() => box.m_button_ticket.m_button.onClick != null, "the box's buttons are not set");
			Assert.Equal(0, box.GachaPack[0].box_gacha.left_num);
			Assert.True(box.m_button_ticket.m_button.gameObject.activeInHierarchy);
			Assert.False(box.m_button_ticket.m_button.GetComponent<UIButton>().isEnabled);
		}

		// A resource ship campaign running for the player comes with the player's data and
		// multiplies the gold that the home port's gold ship gives when its icon is tapped; the
		// home port's campaign label shows the running campaigns' texts in turn.
		[Fact]
		public void AResourceShipCampaignMultipliesTheGoldTheShipGives()
		{
			var player = TestBoot.IntoHomePort();
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			player.Campaigns.Add(new System.Collections.Generic.Dictionary<string, object>
			{
				["campaign_id"] = 700, ["type"] = (int)CampaignTypeDef.SIM_RESOURCE_SHIP_RATE, ["start"] = now - 3600000, ["end"] = now + 3600000,
				["param1"] = 3, ["is_display"] = 1, ["text"] = "gold x3",
			});
			AddHalfCampaigns(player, (701, CampaignTypeDef.STAMINA_DISCOUNT_RATE));
			try
			{
				Restart();
				var label = Shown<CampaignDisplay>().m_name;
				Until(() => label.text == "gold x3", "the campaign is not shown");
				Until(() => label.text == "half", "the next campaign is not shown");
				Until(() => label.text == "gold x3", "the campaigns do not come round again");
				Assert.True(CampaignUtil.IsCampaignValid(CampaignTypeDef.SIM_RESOURCE_SHIP_RATE));
				int gold = UserDataManager.Param.gold;
				int stored = SimFunc.UpdateUserResource((int)RESOURCE_TYPE.GOLD);
				Assert.True(stored > 0);
				Tap(GameDefine.LandmarkType.ResourceGold);
				Assert.Equal(gold + 3 * stored, UserDataManager.Param.gold);
			}
			finally
			{
				player.Campaigns.Clear();
			}
		}

		// The home port's campaign panel, its only campaign ended while shown, is hidden.
		[Fact]
		public void TheCampaignPanelIsHiddenOnceItsOnlyCampaignHasEnded()
		{
			var player = TestBoot.IntoHomePort();
			AddHalfCampaigns(player, (702, CampaignTypeDef.STAMINA_DISCOUNT_RATE));
			player.Campaigns[0]["end"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 60000;
			try
			{
				Restart();
				var panel = Shown<CampaignDisplay>();
				Until(() => panel.m_name.text == "half", "the campaign is not shown");
				for (int i = 0; i < 90 && panel.gameObject.activeSelf; i++) Host.Frame(1f);
				Assert.False(panel.gameObject.activeSelf);
			}
			finally
			{
				player.Campaigns.Clear();
			}
		}

		/// <summary>The home port's pub (given to the player on the stand-in server), tapped: the gacha scene's UI once its packs show.</summary>
		static GachaNewUI IntoThePub(Servers.StandInServer.GamePlayer player)
		{
			if (!player.Home.Landmarks.Any(l => l.Type == (int)GameDefine.LandmarkType.Gashapon))
				player.Home.Landmarks.Add(new Servers.StandInServer.HomeLandmark { Id = 10, LandmarkId = 10, Type = (int)GameDefine.LandmarkType.Gashapon });
			Restart();
			Tap(GameDefine.LandmarkType.Gashapon);
			Until(() => SceneManager.CurrentScene.name == "gacha" && Shown<GachaNewUI>() != null, "no gacha scene");
			var ui = Shown<GachaNewUI>();
			// Until the packs show, neither the scout, the shop nor the wheel button does.
			Assert.True(ui.m_gacha_luckyWheel.activeSelf || !new[] { ui.m_btn_scout, Field<UIEventListener>(ui, "m_btn_shop"), ui.m_gacha_luckyWheel_Btn }.Any(b => b.gameObject.activeInHierarchy));
			Until(() => ui.m_gacha_luckyWheel.activeSelf && SceneManager.IsDone, "no packs shown");
			return ui;
		}

		/// <summary>The pub's ten-draw paid in CP (given to the player, the test's own call) and confirmed as the player does; gives the heroes drawn.</summary>
		internal static System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> DrawTen(Servers.StandInServer.GamePlayer player)
		{
			player.CpFree += 10 * Servers.StandInServer.GachaCost;
			int held = player.Heroes.Count;
			var draw = Field<GachaPage_Premium>(IntoThePub(player), "m_gacha_premium").Contents.OfType<GachaContent_Rare>().Single().m_button_10.m_button;
			Until(() => draw.gameObject.activeInHierarchy && draw.onClick != null, "no ten-draw button");
			var before = Dialogs();
			draw.onClick(draw.gameObject);
			Accept(NewDialog<DialogBase>(before, "no confirm dialog"));
			Until(() => player.Heroes.Count == held + 10, "no ten-draw");
			Until(() => UserDataManager.Heroes.ContainsKey((long)player.Heroes.Last()["user_hero_id"]), "the heroes are not the player's");
			return player.Heroes.Skip(held).ToList();
		}

		static PelbeNex.WarPirates.LuckyWheelManager.GameState State(PelbeNex.WarPirates.LuckyWheelManager wheel) => Field<PelbeNex.WarPirates.LuckyWheelManager.GameState>(wheel, "gameState");

		/// <summary>Taps a shop board's card and the buy button of the info window it opens (the board's field).</summary>
		static void Buy(PubShopUIBase board, ScoutCell card, string window_field = "m_current_opening_window")
		{
			var button = Field<UIEventListener>(card, "m_btn_property");
			button.onClick(button.gameObject);
			var window = Field<DataContainerWindowBase>(board, window_field);
			Assert.Same(card, window.Data);
			window.m_button.onClick(window.m_button.gameObject);
		}

		/// <summary>Runs frames until a dialog not among those seen before shows its accept button; gives it.</summary>
		static T NewDialog<T>(DialogBase[] before, string what) where T : DialogBase
		{
			T dialog = null;
			Until(() => (dialog = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(d => !before.Contains(d) && new[] { d.m_noYes, d.m_yesNo, d.m_confirm }.Any(l => l.m_btn_accept.gameObject.activeInHierarchy))) != null, what);
			return dialog;
		}

		static DialogBase[] Dialogs() => UnityEngine.Object.FindObjectsOfType<DialogBase>();

		static void Accept(DialogBase dialog) => dialog.m_noYes.m_btn_accept.onClick(dialog.m_noYes.m_btn_accept.gameObject);

		// The gacha scene's scout button opens the scout board with the server's lineup,
		// premium items and the player's wanted posters; each card bought through its info window's
		// button: a hero for gold, a premium item for CP (its price confirmed), a hero for the
		// posters it asks for; a premium item the CP left does not pay for is not bought, and a card
		// the food does not pay for is bought with the food held and the gems offered for the rest.
		[Fact]
		public void TheScoutBoardSellsForGoldCpAndPostersAndNotWhatThePlayerCannotPay()
		{
			var player = TestBoot.IntoHomePort();
			player.Food = 100;
			player.AddItem(ItemDef.HERO_WANTED_POSTER, 10, 3);
			var gacha = IntoThePub(player);
			gacha.m_btn_scout.onClick(gacha.m_btn_scout.gameObject);
			Until(() => SceneManager.CurrentScene.name == "scout" && Shown<ScoutUI>() != null && Shown<ScoutUI>().GetComponentsInChildren<ScoutCell>().Count(c => c.data != null) == 6, "no scout board");
			var board = Shown<ScoutUI>();
			var cards = board.GetComponentsInChildren<ScoutCell>().Where(c => c.data != null).ToArray();
			var hero = cards.Single(c => c.data is Scout.ScoutItem_Lineup l && l.Resource == Scout.ReqResource.Gold);
			var potion = cards.Single(c => c.data is Scout.ScoutItem_Lineup l && l.Resource == Scout.ReqResource.Food);
			var premiums = cards.Where(c => c.data is Scout.PremiumShopItem).OrderBy(c => ((Scout.PremiumShopItem)c.data).Price).ToArray();
			var poster = cards.Single(c => c.data is Scout.ScoutItem_WantedPoster);
			var heroItem = (Scout.ScoutItem_Lineup)hero.data;
			// The reset button shows its cost.
			var reset = ((CampaignPartsPercent)Field<CampaignPartsBase>(board, "reset_campagin")).m_number_label;
			Assert.True(reset.gameObject.activeInHierarchy && reset.text.EndsWith(Servers.StandInServer.ScoutResetCp.ToString()));
			// A lineup card is not covered as sold out, and shows its price (one the gold pays).
			Assert.False(Field<GameObject>(hero, "m_sold_out_root").activeInHierarchy);
			Assert.Contains(hero.GetComponentsInChildren<UILabel>(), l => l.text.EndsWith(" " + SimFunc.GetResourcesStr(heroItem.Price)));
			long gold = player.Gold;
			int heroes = player.Heroes.Count;

			Buy(board, hero);
			Until(() => player.Heroes.Count == heroes + 1 && !hero.IsUsing, "the hero was not bought");
			Assert.Equal(gold - heroItem.Price, player.Gold);
			Assert.Equal(heroItem.ParamId, (long)(int)player.Heroes.Last()["hero_id"]);
			// The bought card is blank: no hero, name or price.
			Assert.Empty(hero.GetComponentsInChildren<HeroIcon>());
			Assert.DoesNotContain(hero.GetComponentsInChildren<UILabel>(), l => l.text.Length > 0);

			Buy(board, poster);
			Until(() => player.Heroes.Count == heroes + 2 && !poster.IsUsing, "the posters were not traded");
			Assert.Equal(10, (int)player.Heroes.Last()["hero_id"]);
			Assert.Equal(0, player.ItemNum(ItemDef.HERO_WANTED_POSTER, 10));

			int cp = player.Cp, potions = player.ItemNum(ItemDef.STAMINA_RECOVERY_POTION, 0);
			var before = Dialogs();
			Buy(board, premiums[0]);
			Accept(NewDialog<DialogPossessResource>(before, "the CP price is not confirmed"));
			// The server's items are read once the reply has marked the item sold out: the server no longer writes them.
			Until(() => Field<GameObject>(premiums[0], "m_sold_out_root").activeSelf && player.ItemNum(ItemDef.STAMINA_RECOVERY_POTION, 0) == potions + 1, "the premium item was not bought");
			Assert.Equal(cp - ((Scout.PremiumShopItem)premiums[0].data).Price, player.Cp);

			Assert.True(((Scout.PremiumShopItem)premiums[1].data).Price > player.Cp);
			before = Dialogs();
			Buy(board, premiums[1]);
			var confirm = NewDialog<DialogPossessResource>(before, "the dear premium item is not confirmed");
			Accept(confirm);
			NewDialog<DialogBase>(before.Append(confirm).ToArray(), "the missing CP is not told");

			Assert.False(Field<GameObject>(premiums[1], "m_sold_out_root").activeSelf);
			Assert.Equal(cp - ((Scout.PremiumShopItem)premiums[0].data).Price, player.Cp);

			// The food held and the gems offered for the rest buy the card.
			cp = player.Cp;
			before = Dialogs();
			Buy(board, potion);
			var offer = NewDialog<DialogPossessResource>(before, "the missing food is not offered for gems");
			offer.m_confirm.m_btn_accept.onClick(offer.m_confirm.m_btn_accept.gameObject);
			Until(() => player.ItemNum(ItemDef.STAMINA_RECOVERY_POTION, 0) == potions + 2 && !potion.IsUsing, "the card was not bought with food and gems");
			Assert.Equal((0, cp - ResourceConsumeManager.GetExchangeResult(ExchangeType.FOOD, ((Scout.ScoutItem_Lineup)potion.data).Price - 100)), (player.Food, player.Cp));
		}

		/// <summary>Campaigns of these types running for the player for the next hour, each at half the cost.</summary>
		static void AddHalfCampaigns(Servers.StandInServer.GamePlayer player, params (int id, CampaignTypeDef type)[] campaigns)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			foreach (var (id, type) in campaigns)
				player.Campaigns.Add(new System.Collections.Generic.Dictionary<string, object>
				{
					["campaign_id"] = id, ["type"] = (int)type, ["start"] = now - 3600000, ["end"] = now + 3600000, ["param1"] = 50, ["is_display"] = 1, ["text"] = "half",
				});
		}

		/// <summary>Taps a board's reset button and accepts the dialog it opens.</summary>
		static void Reset(UIEventListener reset)
		{
			var before = Dialogs();
			reset.onClick(reset.gameObject);
			DialogBase confirm = null;
			Until(() => (confirm = Dialogs().Except(before).FirstOrDefault()) != null, "no reset dialog");
			confirm.m_confirm.m_btn_accept.onClick(confirm.m_confirm.m_btn_accept.gameObject);
		}

		// A scout campaign and a scout reset discount running for the player lower what the
		// scout's purchases and its reset cost, as the board counts them and its reset button shows;
		// the server charges that; a group campaign for the heroes of group 0 marks their cards.
		[Fact]
		public void RunningScoutCampaignsLowerWhatTheScoutCharges()
		{
			var player = TestBoot.IntoHomePort();
			AddHalfCampaigns(player, (705, CampaignTypeDef.SCOUT_RATE), (706, CampaignTypeDef.SCOUT_RESET_DISCOUNT_RATE), (709, CampaignTypeDef.SCOUT_GROUP_RATE));
			player.Campaigns.Last()["param2"] = (int)ScoutCategoryDef.Hero;
			var gacha = IntoThePub(player);
			gacha.m_btn_scout.onClick(gacha.m_btn_scout.gameObject);
			Until(() => SceneManager.CurrentScene.name == "scout" && Shown<ScoutUI>() != null && Shown<ScoutUI>().GetComponentsInChildren<ScoutCell>().Count(c => c.data != null) == 5, "no scout board");
			var board = Shown<ScoutUI>();
			var hero = board.GetComponentsInChildren<ScoutCell>().Single(c => c.data is Scout.ScoutItem_Lineup l && l.Resource == Scout.ReqResource.Gold);
			Assert.Equal(((Scout.ScoutItem_Lineup)hero.data).Price / 2, Field<CampaignPartsBase>(hero, "m_campaign_price").CrntNumber);
			Assert.True(hero.m_campaign_appearance.gameObject.activeSelf);
			Assert.False(board.GetComponentsInChildren<ScoutCell>().Single(c => c.Category == ScoutCategoryDef.Item && c.data is Scout.ScoutItem_Lineup).m_campaign_appearance.gameObject.activeSelf);
			long gold = player.Gold;
			Buy(board, hero);
			Until(() => player.Gold != gold && !hero.IsUsing, "the hero was not bought");
			Assert.Equal(gold - ((Scout.ScoutItem_Lineup)hero.data).Price / 2, player.Gold);

			int cp = player.Cp;
			Assert.Equal(Servers.StandInServer.ScoutResetCp / 2, Field<CampaignPartsBase>(board, "reset_campagin").CrntNumber);
			Reset(Field<UIEventListener>(board, "m_reset_btn"));
			Until(() => player.Cp != cp, "the board was not reset");
			Assert.Equal(cp - Servers.StandInServer.ScoutResetCp / 2, player.Cp);
		}

		// A dockyard purchase campaign and a dockyard reset campaign running for the player
		// lower what the dockyard's purchases and its reset cost, as the board counts them, the
		// card's buy button and its reset button show; the server charges that.
		[Fact]
		public void RunningDockyardCampaignsLowerWhatTheDockyardCharges()
		{
			var player = TestBoot.IntoHomePort();
			AddHalfCampaigns(player, (707, CampaignTypeDef.DOCKYARD_PURCHASE_RATE), (708, CampaignTypeDef.DOCKYARD_RESET_RATE));
			int points = player.Home.DockyardPoint, cp = player.Cp;
			Restart();
			Tap(GameDefine.LandmarkType.Dockyard);
			Until(() => SceneManager.CurrentScene.name == "dockyard" && Shown<DockyardUI>() != null && Shown<DockyardUI>().GetComponentsInChildren<ScoutCell>().Count(c => c.data != null) == 4, "no dockyard board");
			var board = Shown<DockyardUI>();
			var card = board.GetComponentsInChildren<ScoutCell>().Where(c => c.data is Scout.DockyardItem).OrderBy(c => ((Scout.DockyardItem)c.data).Price).Last();
			Assert.Equal(((Scout.DockyardItem)card.data).Price / 2, Field<CampaignPartsBase>(card, "m_campaign_price").CrntNumber);
			Buy(board, card, "m_item_window");
			Assert.EndsWith(SimFunc.GetResourcesStr(((Scout.DockyardItem)card.data).Price / 2), Field<DataContainerWindowBase>(board, "m_item_window").m_button_label.text);
			Until(() => player.Home.DockyardPoint != points && !card.IsUsing, "the blueprint was not bought");
			Assert.Equal(points - ((Scout.DockyardItem)card.data).Price / 2, player.Home.DockyardPoint);

			Assert.Equal(Servers.StandInServer.DockyardResetCp / 2, Field<CampaignPartsBase>(board, "reset_campagin").CrntNumber);
			Reset(Field<UIEventListener>(board, "m_reset_button"));
			Until(() => player.Cp != cp, "the lineup was not reset");
			Assert.Equal(cp - Servers.StandInServer.DockyardResetCp / 2, player.Cp);
		}

		// The home port's dockyard opens its board with the server's lineup; a blueprint
		// bought, its info window's button tapped, costs its dockyard points and comes to the
		// player's items; one that costs more than the points left is not bought.
		[Fact]
		public void TheDockyardSellsABlueprintForItsPointsAndNotOneThePointsLeftDoNotPay()
		{
			var player = TestBoot.IntoHomePort();
			player.Home.DockyardPoint = 15;
			Restart();
			Tap(GameDefine.LandmarkType.Dockyard);
			Until(() => SceneManager.CurrentScene.name == "dockyard" && Shown<DockyardUI>() != null && Shown<DockyardUI>().GetComponentsInChildren<ScoutCell>().Count(c => c.data != null) == 4, "no dockyard board");
			var board = Shown<DockyardUI>();
			var cards = board.GetComponentsInChildren<ScoutCell>().Where(c => c.data is Scout.DockyardItem d && d.ItemType == ItemDef.SHIP_DESIGN_DRAWING).OrderBy(c => ((Scout.DockyardItem)c.data).Price).ToArray();
			var cheap = (Scout.DockyardItem)cards[0].data;
			int drawings = player.ItemNum(ItemDef.SHIP_DESIGN_DRAWING, (int)cheap.ItemId);

			Buy(board, cards[0], "m_item_window");
			Until(() => player.Home.DockyardPoint == 15 - cheap.Price && !cards[0].IsUsing, "the blueprint was not bought");
			Assert.Equal(drawings + cheap.Num, player.ItemNum(ItemDef.SHIP_DESIGN_DRAWING, (int)cheap.ItemId));

			Assert.True(((Scout.DockyardItem)cards[1].data).Price > player.Home.DockyardPoint);
			Buy(board, cards[1], "m_item_window");
			for (int i = 0; i < 30; i++) Host.Frame();
			Assert.True(cards[1].IsUsing);
			Assert.Equal(15 - cheap.Price, player.Home.DockyardPoint);
		}

		// The PvP menu's point shop button opens the scout scene as the decoration point
		// shop, its board the server's lineup (the scout's own board not run); a card bought costs
		// its points and comes to the player's items, one the points left do not pay for is not
		// bought, and the shop opened again shows the card bought as sold. The grand arena menu's
		// button opens the shop of peridot points, whose card is bought for them.
		[Fact]
		public void ThePointShopsSellForTheirPointsAndNotWhatThePointsLeftDoNotPay()
		{
			var player = TestBoot.IntoHomePort();
			player.DecoPoint = 150;
			player.PeridotPoint = 100;
			Restart();
			int potions = player.ItemNum(ItemDef.STAMINA_RECOVERY_POTION, 0);
			PointShopUIBase board = null;
			// (the cards in the lineup's order: the cheaper first)
			ScoutCell[] Cards() => board.GetComponentsInChildren<ScoutCell>().Where(c => c.data != null).ToArray();
			void Open<T>(Func<PvPBattleSelectWindow, Component> menu) where T : PointShopUIBase
			{
				var select = PvPBattleSelectWindow.Open(null);
				Host.Frame();
				var button = Field<UIEventListener>(menu(select), "m_deco_shop_button");
				button.onClick(button.gameObject);
				Until(() => SceneManager.CurrentScene.name == "scout" && (board = Shown<T>()) != null && board.GetComponentsInChildren<ScoutCell>().Any(), "no point shop board");
				Until(() => board.GetComponentsInChildren<ScoutCell>().Length == 2, "no point shop lineup");
				Assert.False(board.GetComponent<ScoutUI>().enabled);
			}

			Open<DecoPointShopUI>(select => select.PvPMenu);
			var cards = Cards();
			Buy(board, cards[0]);
			// the info window's button shows the price in the shop's points
			Assert.Equal(IconTagDef.DECOR_24 + "100", Field<DataContainerWindowBase>(board, "m_item_window").m_button_label.originalText);
			Until(() => player.DecoPoint == 50 && !cards[0].IsUsing, "the card was not bought");
			Assert.Equal(potions + 1, player.ItemNum(ItemDef.STAMINA_RECOVERY_POTION, 0));
			Assert.Equal(50, UserDataManager.Param.deco_point);
			Buy(board, cards[1]);
			for (int i = 0; i < 30; i++) Host.Frame();
			Assert.True(cards[1].IsUsing);
			Assert.Equal(50, player.DecoPoint);

			SceneManager.BackScene(true, false);
			Until(() => SimMain.GetSimMain() != null && SceneManager.IsDone, "not back home");
			Open<DecoPointShopUI>(select => select.PvPMenu);
			Assert.Single(Cards());

			SceneManager.BackScene(true, false);
			Until(() => SimMain.GetSimMain() != null && SceneManager.IsDone, "not back home");
			Open<GaShopUI>(select => select.GAMenu);
			Buy(board, Cards()[0]);
			Assert.Equal(IconTagDef.PERIDOT_24 + "100", Field<DataContainerWindowBase>(board, "m_item_window").m_button_label.originalText);
			Until(() => player.PeridotPoint == 0, "the grand arena card was not bought");
			Assert.Equal(potions + 2, player.ItemNum(ItemDef.STAMINA_RECOVERY_POTION, 0));
		}

		// The gacha scene's wheel button (on the player's second visit to the pub) opens the
		// lucky wheel with the server's prizes and costs and the day's free spin; a free spin
		// (skipping its play) shows its prize, which the player gets; the wheel starts again with
		// the winner and the prize on the result board, no free spin left and the counter to the next one running down.
		[Fact]
		public void TheLuckyWheelSpinsForFreeOnceAndShowsThePrizeOnTheBoard()
		{
			var player = TestBoot.IntoHomePort();
			var ui = IntoThePub(player);
			var back = Field<FullWindow>(ui, "bar_top").m_close_button;
			back.onClick(back.gameObject);
			Until(() => SceneManager.CurrentScene.name == "sim" && SceneManager.IsDone && SimMain.GetSimMain()?.IsSceneLoadCompleted() == true, "the pub is not left");
			Tap(GameDefine.LandmarkType.Gashapon);
			Until(() => SceneManager.CurrentScene.name == "gacha" && (ui = Shown<GachaNewUI>()) != null && ui.m_gacha_luckyWheel.activeSelf && SceneManager.IsDone, "the pub is not entered again");
			ui.m_gacha_luckyWheel_Btn.onClick(ui.m_gacha_luckyWheel_Btn.gameObject);
			var wheel = PelbeNex.WarPirates.LuckyWheelManager.instance;
			Assert.True(wheel.gameObject.activeSelf);
			Until(() => State(wheel) == PelbeNex.WarPirates.LuckyWheelManager.GameState.WaitingBegin, "the wheel never got its prizes");
			var info = Field<PelbeNex.WarPirates.LuckyWheelInfoCell>(wheel, "gameInfoUI");
			Assert.Equal(Servers.StandInServer.WheelOnceCp.ToString(), info.playOnceCostText.text);
			Host.Frame();
			Assert.True(info.freePlayButton.activeSelf);
			Assert.False(info.freeTimeCounter.activeSelf);

			int stamina = player.Home.Stamina;
			int cp = player.Cp;
			wheel.SkipPlay(true);
			wheel.FreePlay();
			var result = Field<PelbeNex.WarPirates.LuckyWheelResultWindow>(wheel, "resultUI");
			Until(() => Field<GameObject>(result, "rootObject").activeSelf, "no result shown");
			Assert.True(result.transform.Find("Windows_One").gameObject.activeSelf);
			var won = Field<System.Collections.Generic.List<PelbeNex.WarPirates.LuckyWheelItemCell>>(wheel, "itemList")[Field<System.Collections.Generic.List<int>>(wheel, "endItemList").Single()];
			Assert.Equal(stamina + won.GetItem_ItemNum(), player.Home.Stamina);
			Assert.Equal(cp, player.Cp);

			// The result's close button (the wheel's handler) closes it.
			result.transform.Find("OnClickCloseResultButton").gameObject.SendMessage("OnClick");
			Assert.False(Field<GameObject>(result, "rootObject").activeSelf);

			Until(() => State(wheel) == PelbeNex.WarPirates.LuckyWheelManager.GameState.WaitingBegin && info.resultBoardGameObjectList[0].activeSelf, "the wheel did not start again");
			Assert.Equal(player.Name ?? player.Account, info.resultBoardNameLableList[0].text);
			Assert.True(info.resultBoardItemIconList[0].gameObject.activeInHierarchy);
			Assert.Equal(won.GetItem_ItemId().ToString(), info.resultBoardItemIconList[0].name);
			Assert.Equal(0, LuckyWheelFreeTimeCounter.freeCount);
			Host.Frame();
			Assert.False(info.freePlayButton.activeSelf);
			Assert.True(info.freeTimeCounter.activeSelf);
			float left = LuckyWheelFreeTimeCounter.renewTimer;
			Assert.True(left > 0);
			Host.Frame(1f);
			Assert.Equal(left - 1f, LuckyWheelFreeTimeCounter.renewTimer, 3);
		}
	}
}
