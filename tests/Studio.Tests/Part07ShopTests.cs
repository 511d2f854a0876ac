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
	/// <summary>Part 07: gacha, shops, in-app purchase, lucky wheel, presents, login bonus, campaigns.</summary>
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

		/// <summary>Master data with no rows but the rotation banners given.</summary>
		static void SetBanners(params SvRotationBanner[] banners)
		{
			var data = new BaseData();
			foreach (FieldInfo f in typeof(BaseData).GetFields())
			{
				if (f.FieldType.IsArray) f.SetValue(data, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType) f.SetValue(data, Activator.CreateInstance(f.FieldType));
			}
			data.bannerList = banners;
			BaseDataManager.SetBaseData(data);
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

		[Fact]
		public void TheRotationBannerShowsEachBannerInTurnAndOpensItsPage()
		{
			NetworkContext.bannerAssetURL = TestServers.Server.BaseUrl + "/banner/";
			NetworkContext.bannerWebURL = "http://banner.test/";
			SetBanners(
				new SvRotationBanner { group_id = 1, timer = 2f, banner_file_name = "first", action_url = "a.html" },
				new SvRotationBanner { group_id = 2, timer = 2f, banner_file_name = "other", action_url = "other.html" },
				new SvRotationBanner { group_id = 1, timer = 2f, banner_file_name = "second", action_url = "b.html" });
			var go = new GameObject("rotation_banner");
			go.SetActive(false);
			var rotation = go.AddComponent<RotationBanner>();
			var tmp = new GameObject("banner_tmp");
			var animation = tmp.AddComponent<Animation>();
			animation.clip = new AnimationClip { name = "banner_change", length = 0.5f };
			var listener = UIEventListener.Get(go);
			Set(rotation, "m_texture", go.AddComponent<UITexture>());
			Set(rotation, "m_texture_tmp", tmp.AddComponent<UITexture>());
			Set(rotation, "m_tmp_object", tmp);
			Set(rotation, "m_animation", animation);
			Set(rotation, "m_event", listener);
			Set(rotation, "m_collider", go.AddComponent<BoxCollider>());
			go.SetActive(true);

			void Run(float seconds)
			{
				for (float t = 0; t < seconds; t += 0.1f)
				{
					Host.Frame(0.1f);
					Thread.Sleep(5);
				}
			}

			try
			{
				Run(1f);
				Assert.Equal("http://banner.test/a.html", ClickBanner(listener));
				Run(3f);
				Assert.Equal("http://banner.test/b.html", ClickBanner(listener));
				listener.onPress(go, true);
				Run(5f);
				Assert.Equal("http://banner.test/b.html", ClickBanner(listener));
				listener.onPress(go, false);
				Run(3f);
				Assert.Equal("http://banner.test/a.html", ClickBanner(listener));
			}
			finally
			{
				BaseDataManager.SetBaseData(null);
			}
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

		[Fact]
		public void ScoutLineupIsBoughtWithItsCurrencyAndTooLittleIsRefused()
		{
			var player = Login("dev-part07-scout");
			var lineup = (GameGetUserScoutLineupResponse)Run(GameGetUserScoutLineupRequest.Create()).response;
			var goldHero = lineup.scout_items.First(i => i.resource_type == (int)Scout.ReqResource.Gold && i.scout_category_type == (int)ScoutCategoryDef.Hero);
			var gemHero = lineup.scout_items.First(i => i.resource_type == (int)Scout.ReqResource.Gem);

			long gold = player.Gold;
			var bought = Run(GameScoutUserHeroRequest.Create(goldHero.index, 0));
			Assert.True(bought.success);
			Assert.Equal(goldHero.param_id, ((GameScoutUserHeroResponse)bought.response).hero.hero_id);
			Assert.Equal(gold - goldHero.price, player.Gold);

			player.CpFree = gemHero.price - 1;
			player.CpBuy = 0;
			var refused = Run(GameScoutUserHeroRequest.Create(gemHero.index, 0));
			Assert.False(refused.success);
			Assert.Equal(Servers.StandInServer.LessCp, refused.response.res_code);
			Assert.Equal(gemHero.price - 1, player.Cp);

			var again = (GameGetUserScoutLineupResponse)Run(GameGetUserScoutLineupRequest.Create()).response;
			Assert.Equal(-1, again.scout_items.Single(i => i.index == goldHero.index).lineup_id);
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

		// Job 6: on a new day's start the home port's queue fetches the bonus, opens the calendar
		// and the got window, and the bonus lands in the presents; a start later that day asks nothing.
		[Fact]
		public void TheLoginBonusIsShownAndReceivedOnceADay()
		{
			var player = TestBoot.IntoHomePort();
			player.LoginBonusShown = false;
			int day = player.LoginBonusDay, presents = player.Presents.Count;
			Restart();
			Until(() => Shown<LoginBonusGotWindow>() != null, "no bonus window");
			Assert.Equal(day + 1, player.LoginBonusDay);
			Assert.Equal(presents + 1, player.Presents.Count);
			Assert.Equal(day + 1, LoginBonus.received_bonus.seq_no);
			Assert.False(LoginBonus.IsDone());
			Shown<LoginBonusGotWindow>().DestroyWindow();
			Shown<LoginBonusWindow>().DestroyWindow();
			Assert.True(LoginBonus.IsDone());

			Restart();
			Until(() => !SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive, "the queue goes on");
			Assert.Null(Shown<LoginBonusWindow>());
			Assert.Equal(day + 1, player.LoginBonusDay);
			Assert.Equal(presents + 1, player.Presents.Count);
		}

		static T Field<T>(object target, string field)
		{
			for (Type t = target.GetType(); ; t = t.BaseType)
			{
				var f = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null) return (T)f.GetValue(target);
			}
		}

		// Job 3: from the home port (the store set up at boot with the game server's product list)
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
			Field<UIInput>(age, "m_input_year").value = (DateTime.UtcNow.Year - 30).ToString();
			var ok = Field<UIEventListener>(age, "m_button");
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

		/// <summary>Taps the icon of the home port's landmark of that type (handled in the next frame).</summary>
		static void Tap(GameDefine.LandmarkType type)
		{
			SimBuildingManager.m_sim_building.First(b => b.m_sim_building_type == (int)type).Invoke("OnIconTapEvent", 0f);
			Host.Frame();
		}

		// Job 5: the window the mail button opens lists the player's presents; one is received by
		// its cell's button into the player's items and its button is disabled.
		[Fact]
		public void ThePresentBoxListsThePresentsAndACellReceivesItsPresent()
		{
			var player = TestBoot.IntoHomePort();
			player.Presents.Clear();
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 900001, Title = "one", Reward = new Servers.StandInServer.GameItem { Category = 19, Id = 1, Num = 5 } });
			player.Presents.Add(new Servers.StandInServer.GamePresent { Id = 900002, Title = "two", Reward = new Servers.StandInServer.GameItem { Category = 8, Id = 0, Num = 2 } });
			int tickets = player.ItemNum(19, 1);
			var window = PresentBoxWindow.CreateAndOpen();
			// what the window prefab's list holds in Unity's inspector: its cell prefab, no scroll bar
			var list = Field<UIDynamicContent>(window, "m_dynamic_list");
			list.prefab = (GameObject)Resources.Load("Prefabs/Interfaces/Sim/present_cell");
			list.mScrollBar = null;
			Until(() => window.GetComponentsInChildren<PresentCell>().Count(c => Field<SvPresent>(c, "m_message") != null) == 2, "the presents are not listed");
			var cells = window.GetComponentsInChildren<PresentCell>().Where(c => Field<SvPresent>(c, "m_message") != null).ToArray();
			Assert.Equal(new[] { "one", "two" }, cells.Select(c => Field<UILabel>(c, "m_title").text));

			var receive = Field<UIButton>(cells[0], "m_receive_btn");
			receive.SendMessage("OnClick");
			Until(() => player.Presents.Count == 1, "the present was not received");
			Assert.Equal(tickets + 5, player.ItemNum(19, 1));
			Assert.False(receive.isEnabled);
		}

		// Job 1: the pub landmark's icon opens the gacha scene; its premium page shows the pack the
		// game server lists; a draw, confirmed in its dialog, is paid in CP through its request, its
		// reveal plays and then the drawn hero is taken into the player's data.
		[Fact]
		public void ThePubOpensTheGachaAndADrawAddsTheHero()
		{
			var player = TestBoot.IntoHomePort();
			// the player's home port has its pub (the test's own call on the stand-in server's state)
			if (!player.Home.Landmarks.Any(l => l.Type == (int)GameDefine.LandmarkType.Gashapon))
				player.Home.Landmarks.Add(new Servers.StandInServer.HomeLandmark { Id = 10, LandmarkId = 10, Type = (int)GameDefine.LandmarkType.Gashapon });
			Restart();
			Tap(GameDefine.LandmarkType.Gashapon);
			Until(() => SceneManager.CurrentScene.name == "gacha" && Shown<GachaNewUI>() != null, "no gacha scene");
			var ui = Shown<GachaNewUI>();
			var premium = Field<GachaPage_Premium>(ui, "m_gacha_premium");
			Until(() => premium.gameObject.activeSelf, "no packs shown");
			var content = premium.Contents.Single();
			Assert.Equal(1, content.GachaPack.Single().id);

			// the draw's confirm dialog rows (client master data, which the host ships no asset for)
			foreach (int id in new[] { 13, 14 })
				DataTableManager.GetDatas<UIDialogData>()[new IdKey(id)] = new UIDialogData(id, "GACHA_TITLE", "GACHA_CONFIRM", DialogBase.Type.NoYes, "YES", "NO");
			int cp = player.Cp, heroes = player.Heroes.Count;
			Until(() => content.m_button_1.m_button.onClick != null, "the draw button does nothing");
			content.m_button_1.m_button.onClick(content.m_button_1.m_button.gameObject);
			DialogBase confirm = null;
			Until(() => (confirm = Array.Find(UnityEngine.Object.FindObjectsOfType<DialogBase>(), d => d.m_noYes.m_btn_accept.gameObject.activeInHierarchy)) != null, "no confirm dialog");
			confirm.m_noYes.m_btn_accept.onClick(confirm.m_noYes.m_btn_accept.gameObject);
			Until(() => player.Heroes.Count == heroes + 1, "no draw");
			Assert.Equal(cp - Servers.StandInServer.GachaCost, player.Cp);
			long drawn = (long)player.Heroes.Last()["user_hero_id"];
			Until(() => UserDataManager.Heroes.ContainsKey(drawn), "the hero is not the player's");
			foreach (int id in new[] { 13, 14 })
				DataTableManager.GetDatas<UIDialogData>().Remove(new IdKey(id));
		}

		// Job 7: a resource ship campaign running for the player comes with the player's data and
		// multiplies the gold that the home port's gold ship gives when its icon is tapped.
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
			try
			{
				Restart();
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

		[Fact]
		public void LuckyWheelFreeSpinTimerCountsDownWithTheFramesAndStopsAtZero()
		{
			LuckyWheelFreeTimeCounter.renewTimer = 1f;
			new GameObject("lucky_wheel").AddComponent<LuckyWheelFreeTimeCounter>();
			Host.Frame(0.25f);
			Host.Frame(0.25f);
			Assert.Equal(0.5f, LuckyWheelFreeTimeCounter.renewTimer, 3);
			for (int i = 0; i < 6; i++)
			{
				Host.Frame(0.25f);
			}
			Assert.Equal(0f, LuckyWheelFreeTimeCounter.renewTimer);
		}

		[Fact]
		public void APurchaseAsksForTheAgeFirstAndAnUnderAgePlayerNeedsAParent()
		{
			Login("dev-part07-age");
			var unknown = Run(GoogleStartIapPurchaseGoogleRequest.Create(1, 2, 1, "cp_100", -1));
			Assert.False(unknown.success);
			Assert.Equal(Servers.StandInServer.AgeNotRegistered, unknown.response.res_code);

			Assert.True(Run(IapUserAgeChangeExecRequest.Create(DateTime.UtcNow.Year - 12, 4)).success);
			var child = (GoogleStartIapPurchaseGoogleResponse)Run(GoogleStartIapPurchaseGoogleRequest.Create(1, 2, 1, "cp_100", -1)).response;
			Assert.Equal(1, child.need_parental_confirm);
			Assert.Equal("cp_100", child.item_id);

			Assert.True(Run(IapUserAgeChangeExecRequest.Create(DateTime.UtcNow.Year - 30, 4)).success);
			Assert.Equal(0, ((GoogleStartIapPurchaseGoogleResponse)Run(GoogleStartIapPurchaseGoogleRequest.Create(1, 2, 1, "cp_100", -1)).response).need_parental_confirm);
		}
	}
}
