using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;
using Facebook.Unity;
using LitJson;
using net.caldeZa.sellaLin;
using Servers;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>Part 10: tutorial, options, account transfer, SNS login, web views, debug menus.</summary>
	[Collection("Host")]
	public class Part10MiscTests
	{
		public Part10MiscTests()
		{
			Host.Reset();
		}

		// Job 1: a new player's boot runs the intro phases in order, each in its scene with its drama
		// (battle, map, battle, map, home port, opening, then the name input window), the server
		// told of each; a restart resumes at the phase the server holds and the intro runs to its end.
		[Fact]
		public void ANewPlayersIntroRunsItsPhasesInOrderAndARestartResumesAtTheSavedPhase()
		{
			gossoLoginTool.DeleteAccountData();
			TestBoot.RunUntil(seen => TestServers.Server.PlayersByAccount.ContainsKey(gossoLoginTool.gossoGameAccount));
			StandInServer.GamePlayer player = TestServers.Server.PlayersByAccount[gossoLoginTool.gossoGameAccount];
			// The test's own call on the stand-in server: this device's player has not begun the intro.
			player.IntroTutorial = 0;
			Host.Reset();
			var dramas = new List<string>();
			Application.LogCallback log = (text, trace, type) => { if (text.StartsWith("[Drama] ")) dramas.Add(text); };
			Application.logMessageReceived += log;
			List<string> scenes;
			try {
				scenes = TestBoot.RunUntil(seen => seen.Contains("user_name_input") && TutorialManager.IsIntroTutorialPlaying(TutorialIntroDef.InputName), 12000);
			} finally {
				Application.logMessageReceived -= log;
			}
			Assert.Equal(new[] { "boot", "battle", "map", "battle", "map", "sim", "opening", "user_name_input" }, scenes);
			Assert.Equal(new[] { "[Drama] The tutorial data is ready.", "[Drama] The first battle begins.", "[Drama] Sink the enemy ships.", "[Drama] The battle is won.",
				"[Drama] The sea chart shows the next port.", "[Drama] A second fleet blocks the way.", "[Drama] The second battle begins.", "[Drama] The way is open.",
				"[Drama] The home port lies ahead.", "[Drama] This is your home port.", "[Drama] The voyage begins." }, dramas);
			Assert.Equal((int)TutorialIntroDef.InputName, player.IntroTutorial);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<UserNameInputWindow>());
			Assert.False(TutorialManager.IsIntroDone);

			// The restart goes on from the name input: its button and the confirm dialog's yes (the
			// example taps them) register the name, and the intro goes on through the download in
			// boot and the game summary on the map to its end.
			Host.Reset();
			scenes = TestBoot.RunUntil(seen => player.IntroTutorial == (int)TutorialIntroDef.End && TutorialManager.IsIntroDone, 12000);
			Assert.Equal(new[] { "boot", "user_name_input", "boot", "map" }, scenes);
			Assert.Equal("Captain", player.Name);
		}

		static WebViewObject OpenPage<T>(string name, out T page) where T : ActionWebView
		{
			page = new GameObject(name).AddComponent<T>();
			Host.Frame();
			WebViewObject[] views = UnityEngine.Object.FindObjectsOfType<WebViewObject>();
			Assert.Single(views);
			return views[0];
		}

		[Fact]
		public void EachPageOpensItsUrlFromNetworkContextInTheWebView()
		{
			NetworkContext.policyWebURL = "http://127.0.0.1/policy";
			NetworkContext.helpWebURL = "http://127.0.0.1/help";
			NetworkContext.creditURL = "http://127.0.0.1/credit";

			Assert.Equal("http://127.0.0.1/policy", OpenPage<PolicyWebView>("policy", out _).Url);
			Host.Reset();
			Assert.Equal("http://127.0.0.1/help", OpenPage<HelpWebView>("help", out _).Url);
			Host.Reset();
			Assert.Equal("http://127.0.0.1/credit", OpenPage<CreditWebView>("credit", out _).Url);
			Host.Reset();
			Assert.Equal(NetworkContext.eulaWebURL, OpenPage<EulaWebView>("eula", out _).Url);
			Host.Reset();
			Assert.Equal(NetworkContext.privacy_policyWebURL, OpenPage<PrivacyPolicyWebView>("privacy", out _).Url);
		}

		[Fact]
		public void AMessageFromThePageClosesItAndHidesTheWebViewUntilItIsShownAgain()
		{
			NetworkContext.policyWebURL = "http://127.0.0.1/policy";
			WebViewObject view = OpenPage<PolicyWebView>("policy", out PolicyWebView page);
			int closed = 0;
			page.eventClose = () => closed++;
			Assert.True(view.GetVisibility());

			view.SendMessageFromPage("close");
			Assert.False(page.gameObject.activeSelf);
			Assert.False(view.GetVisibility());
			Assert.True(closed > 0);

			// Shown again, the page is loaded anew; hidden with SetVisible(false), it stays hidden.
			page.gameObject.SetActive(true);
			Assert.True(view.GetVisibility());
			page.SetVisible(false);
			page.gameObject.SetActive(false);
			page.gameObject.SetActive(true);
			Assert.False(view.GetVisibility());
		}

		[Fact]
		public void ADramaOnlyPhaseWithoutItsDramaEndsAtItsFirstUpdateUnderItsIngameNumber()
		{
			var phase = new TutorialGvgInfo();
			int done = 0;
			phase.Begin(() => done++);
			Assert.Equal(0, done);
			phase.Update();
			Assert.Equal(1, done);
			phase.Update();
			Assert.Equal(1, done);
			Assert.Equal((int)TutorialIngameDef.GUILD_GvgInfo, phase.PhaseNumber);
			Assert.Equal(TutorialType.Ingame, phase.TutorialType);
			Assert.Equal((int)TutorialIngameDef.SIM_HeroType, new TutorialSimHeroType().PhaseNumber);
			Assert.Equal((int)TutorialIngameDef.GUILD_CHAIN_Info, new TutorialGuildChainInfo().PhaseNumber);
		}

		[Fact]
		public void AchievementsWaitInPlayerPrefsUntilPlayGamesSignsIn()
		{
			PlayerPrefs.DeleteKey("GPGS_Achievement");
			GooglePlayGameServiceUtil.SetAchiveMent("ach_1");
			GooglePlayGameServiceUtil.SetAchiveMent("ach_1");
			GooglePlayGameServiceUtil.SetAchiveMent("ach_2");
			Assert.Equal("ach_1;ach_2;", PlayerPrefs.GetString("GPGS_Achievement"));

			// No Play Games account here: the sign-in fails, its callback is not run, the queue stays.
			bool signed_in = false;
			GooglePlayGameServiceUtil.SignIn(() => signed_in = true);
			Assert.False(signed_in);
			Assert.False(GooglePlayGameServiceUtil.IsSignIn());
			Assert.Equal(0, PlayerPrefs.GetInt("GPGS_SingnedIn", -1));
			Assert.Equal("ach_1;ach_2;", PlayerPrefs.GetString("GPGS_Achievement"));
		}

		// Job 3: the Facebook login that GoOpenID runs hands the open id that the account server
		// binds to the device account and then logs in with, as gossoGameLoginMain does with it.
		[Fact]
		public void FacebookOpenIdIsBoundToTheAccountAndLogsInThroughTheAccountServer()
		{
			_ = TestServers.Server;
			string device = "p10-" + Guid.NewGuid().ToString("N");
			gossoLoginTool.SetUserDeviceInfo(DraritixServerRequest.StageType.Production, device, "WP", "uuid-" + device, "EN",
				"{\"deviceId\":\"" + device + "\",\"platform\":\"Android\",\"device\":\"TestPhone\"}", 2, "1.0");
			JsonData answer = null;
			Action<bool, ServerResponse> keep = (ok, r) => { Assert.True(ok); answer = JsonMapper.ToObject(r.response); };

			var openId = new GameObject("openid").AddComponent<GoOpenID>();
			bool loggedIn = false;
			openId.SetCallback(null, result => loggedIn = FB.IsLoggedIn, null);
			openId.Init(OPENID_TYPE.FaceBook);
			try
			{
				FB.StandInAccount = null;
				openId.Login(OPENID_TYPE.FaceBook, "public_profile");
				Assert.False(loggedIn);

				FB.StandInAccount = new AccessToken("token", "fb-" + device, DateTime.Now.AddDays(1), new[] { "public_profile" });
				openId.Login(OPENID_TYPE.FaceBook, "public_profile");
				Assert.True(loggedIn);
				string openIdValue = AccessToken.CurrentAccessToken.UserId;

				gossoLoginTool.RegisterDeviceIdAsync(keep, false);
				gossoLoginTool.gossoUserAccount = (string)answer["user_account"];
				gossoLoginTool.BindOpenIdAsync(openIdValue, "facebook", keep, false);
				Assert.Equal(0, (int)answer["ret_value"]);
				gossoLoginTool.CheckOpenIdAsync(openIdValue, "facebook", keep, false);
				Assert.Equal((int)gossoLoginTool.gossoUserValue.Is_Binding, (int)answer["ret_value"]);
				gossoLoginTool.LoginOpenIdAsync(openIdValue, "facebook", keep, false);
				Assert.Equal(gossoLoginTool.gossoUserAccount, (string)answer["user_account"]);
			}
			finally
			{
				FB.StandInAccount = null;
				FB.LogOut();
			}
		}

		static OptionContents02 OpenSoundTab()
		{
			var go = new GameObject("option_02");
			go.SetActive(false);
			var tab = go.AddComponent<OptionContents02>();
			var buttons = new UIButton[(int)GameFunction.Type.MAX * 2];
			for (int i = 0; i < buttons.Length; i++)
			{
				var b = new GameObject("button" + i);
				b.AddComponent<UIToggle>();
				buttons[i] = b.AddComponent<UIButton>();
			}
			typeof(OptionContents02).GetField("m_buttons", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tab, buttons);
			go.SetActive(true);
			return tab;
		}

		static bool Shown(OptionContents02 tab, GameFunction.Type type, bool on)
		{
			var buttons = (UIButton[])typeof(OptionContents02).GetField("m_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tab);
			return buttons[(int)type * 2 + (on ? 0 : 1)].GetComponent<UIToggle>().value;
		}

		// Job 2: each switch of the settings tab is saved and, after a restart, read back into the tab.
		[Fact]
		public void TheSettingsTabSavesEachSwitchAndShowsItAgainAfterARestart()
		{
			foreach (GameFunction.Type type in Enum.GetValues(typeof(GameFunction.Type)))
				PlayerPrefs.DeleteKey("GameFunction_" + type);
			OptionContents02 tab = OpenSoundTab();
			Assert.True(Shown(tab, GameFunction.Type.BGM, true));

			tab.OnClickBgmOff();
			tab.OnClickSkipOff();
			tab.OnClickLangEn();
			tab.OnClickAutoSkillOff();
			tab.OnClickAutoSkillOn();

			Host.Reset();
			tab = OpenSoundTab();
			Assert.True(Shown(tab, GameFunction.Type.BGM, false));
			Assert.False(Shown(tab, GameFunction.Type.BGM, true));
			Assert.True(Shown(tab, GameFunction.Type.SKIP, false));
			Assert.True(Shown(tab, GameFunction.Type.LANG, false));
			Assert.True(Shown(tab, GameFunction.Type.AUTO_SKILL, true));
			Assert.True(Shown(tab, GameFunction.Type.SE, true));
			Assert.False(GameFunction.IsEnabled_BGM());
			Assert.False(GameFunction.IsSkipDrama());
		}

		// Job 1: the sample user data that a tutorial phase plays with is read as the server's reply
		// is (ServerSimpleJSON into the parse helpers), and the tutorials' item conditions read it.
		[Fact]
		public void TutorialSampleDataIsReadLikeAServerReplyAndItsItemsCountForTheTutorials()
		{
			const string json = "{\"user_data\":{\"param\":{\"name\":\"x\",\"level\":3},"
				+ "\"items\":[{\"category\":17,\"id\":5,\"num\":2},{\"category\":17,\"id\":6,\"num\":1}]}}";
			var user_data = new UserData();
			var error = new StringBuilder();
			ServerResponseParseHelper.ParseStruct_UserData((Dictionary<string, object>)new ServerSimpleJSON(json, true).parse(), "user_data", ref user_data, ref error);
			UserDataManager.SetUserData(user_data, true);

			Assert.Equal(3, UserDataManager.Param.level);
			var drawings = UserDataManager.GetItemDatas(17);
			Assert.Equal(2, drawings.Count);
			Assert.Equal(2, drawings[5].num);
			Assert.Null(UserDataManager.GetItemDatas(18));
			Assert.IsType<double>(((Dictionary<string, object>)new ServerSimpleJSON("{\"a\":2}", false).parse())["a"]);
		}

		static string GameBase => TestServers.Server.BaseUrl + StandInServer.GamePath;

		static (bool success, ServerWebResponse response) Run(ServerWebRequestFunctions funcs, ServerWebAccessManager.ErrorMessageHandler errmsgHandler = null)
		{
			bool? success = null;
			ServerWebResponse response = null;
			new ConnectBase().Request(funcs, (ok, r) => { success = ok; response = r; }, false, true, errmsgHandler, null);
			var clock = Stopwatch.StartNew();
			while (success == null)
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "no answer");
				Host.Frame();
				Thread.Sleep(1);
			}
			return (success.Value, response);
		}

		static StandInServer.GamePlayer LoginGame(string device)
		{
			_ = TestServers.Server;
			NetworkContext.rootURL = GameBase;
			NetworkContext.commonURL = GameBase;
			DraritixServerRequest.RequestRegisterDeviceId(DraritixServerRequest.StageType.Production, device, "WP", "uuid-" + device, "EN", 2,
				"{\"deviceId\":\"" + device + "\",\"platform\":\"Android\",\"device\":\"TestPhone\"}", out string answer, out _);
			string account = (string)JsonMapper.ToObject(answer)["game_account"];
			Assert.True(Run(GameLoginGameAccountRequest.Create(account, "uuid-" + device, "", "EN", "Android", "TestPhone", "", 2, "", "", 0, "")).success);
			return TestServers.Server.PlayersByAccount[account];
		}

		// Job 6: the commands of the debug pages (home: add a ship and a friend request; system:
		// an answer with a chosen res code) reach the game server.
		[Fact]
		public void TheDebugPagesCommandsChangeThePlayersDataOnTheServer()
		{
			var player = LoginGame("p10-debug-" + Guid.NewGuid().ToString("N"));
			int ships = player.Ships.Count;
			Assert.True(Run(DbgDbgUserShipRequest.Create("20010000", "0", "False", "0", "0", "追加")).success);
			Assert.Equal(ships + 1, player.Ships.Count);
			Assert.Equal(20010000, (int)player.Ships[ships]["ship_id"]);

			Assert.True(Run(DbgDbgFriendRequest.Create("received")).success);
			Assert.Single(TestServers.Server.ReceivedFriendRequests[player]);
			Assert.False(Run(DbgDbgFriendRequest.Create("sent"), r => true).success);

			ServerWebResponse error = null;
			Assert.False(Run(GameGetResCodeRequest.Create(-3), r => { error = r; return true; }).success);
			Assert.Equal(-3, error.res_code);
		}

		// Job 2 (the help tab's invite button): the invite page's address comes from the server.
		[Fact]
		public void TheInviteButtonGetsThePlayersInvitePageAndAnEmptyKeyIsRefused()
		{
			var player = LoginGame("p10-invite-" + Guid.NewGuid().ToString("N"));
			var invite = Run(AtomAtomInviteRequest.Create("sen_no_kaizoku_invite", 2));
			Assert.True(invite.success);
			Assert.Equal(TestServers.Server.BaseUrl + "/invite/sen_no_kaizoku_invite?user=" + player.UserId, ((AtomAtomInviteResponse)invite.response).invite_url);
			Assert.False(Run(AtomAtomInviteRequest.Create("", 2), r => true).success);
		}

		// Job 6 (system page, BLOCK LOAD): while the block is on, the queued data waits unloaded.
		[Fact]
		public void BlockLoadHoldsTheQueuedDataUntilItIsSwitchedOff()
		{
			var loader = new GameObject("loader").AddComponent<AssetBundleLoad>();
			var data = new DownloadData { type = "rawdata", file = "p10_blocked_" + Guid.NewGuid().ToString("N"), ext = "bytes", category = "common", file_size = 10 };
			loader.AddLoad(data);
			bool? loaded = null;
			Assert.True(loader.LoadStart(ok => loaded = ok, false, false));
			AssetBundleLoadRoutine.m_is_block = true;
			try
			{
				Host.Frame();
				Host.Frame();
				Assert.True(loader.IsLoad);
				Assert.Null(loaded);
			}
			finally
			{
				AssetBundleLoadRoutine.m_is_block = false;
			}
			Host.Frame();
			Assert.False(loader.IsLoad);
			Assert.False(loaded);
			Assert.Equal(DownloadData.STATE.LOAD_ERROR, data.state);
		}
	

		static void FramesUntil(Func<bool> until)
		{
			var clock = Stopwatch.StartNew();
			while (!until())
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "no answer");
				Host.Frame();
				Thread.Sleep(1);
			}
		}

		// Job 1: an in-game tutorial whose condition holds is played once, the server hears of it,
		// and after a restart the saved progress keeps it from playing again.
		[Fact]
		public void AnIngameTutorialPlaysOnceIsReportedAndStaysDoneAfterARestart()
		{
			var player = LoginGame("p10-tutorial-" + Guid.NewGuid().ToString("N"));
			Host.Reset();
			// A tutorial left running by another test's start is ended as a suspended start ends it.
			new GameObject("tutorial").AddComponent<TutorialManager>().ForceSuspendTutorial();
			TutorialManager.SetProgress_Ingame(0);

			Assert.True(TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.MAP_EventArea));
			Assert.True(TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.MAP_EventArea));
			Assert.False(TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.MAP_Resource));
			FramesUntil(() => (player.IngameTutorial & (1L << (int)TutorialIngameDef.MAP_EventArea)) != 0);
			Assert.False(TutorialManager.IsTutorial);
			Assert.True(TutorialManager.IsIngameTutorialDone(TutorialIngameDef.MAP_EventArea));
			Assert.False(TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.MAP_EventArea));

			Host.Reset();
			new GameObject("tutorial").AddComponent<TutorialManager>();
			TutorialManager.SetProgress_Ingame(player.IngameTutorial);
			Assert.False(TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.MAP_EventArea));
			Assert.True(TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.MAP_EventArea, TutorialIngameDef.MAP_Resource));
			Assert.True(TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.MAP_Resource));
		}
	}
}
