using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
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
	/// <summary>Tutorial, options, account transfer, SNS login, web views, debug menus.</summary>
	[Collection("Host")]
	public class Part10MiscTests
	{
		public Part10MiscTests()
		{
			Host.Reset();
		}

		// A new player's boot runs the intro phases in order, each in its scene with its drama
		// (battle, map, battle, map, home port, opening, then the name input window), the server
		// told of each; a restart resumes at the phase the server holds and the intro runs to its end.
		[Fact]
		public void ANewPlayersIntroRunsItsPhasesInOrderAndARestartResumesAtTheSavedPhase()
		{
			gossoLoginTool.DeleteAccountData();
			TestBoot.RunUntil(seen => TestServers.Server.PlayersByAccount.ContainsKey(gossoLoginTool.gossoGameAccount) && !WWW.AnyPending);
			StandInServer.GamePlayer player = TestServers.Server.PlayersByAccount[gossoLoginTool.gossoGameAccount];
			// The test's own call on the stand-in server: this device's player has not begun the intro.
			player.IntroTutorial = 0;
			Host.Reset();
			var dramas = new List<string>();
			bool homePortLoaded = false;
			Application.LogCallback log = (text, trace, type) => {
				if (text.StartsWith("[Drama] ")) dramas.Add(text);
				if (text == "[Drama] This is your home port.") homePortLoaded = SimMain.GetSimMain().IsSceneLoadCompleted();
			};
			Application.logMessageReceived += log;
			List<string> scenes;
			try {
				scenes = TestBoot.RunUntil(seen => seen.Contains("user_name_input") && TutorialManager.IsIntroTutorialPlaying(TutorialIntroDef.InputName)
					&& player.IntroTutorial == (int)TutorialIntroDef.InputName && UnityEngine.Object.FindObjectsOfType<UserNameInputWindow>().Length > 0, 12000);
			} finally {
				Application.logMessageReceived -= log;
			}
			Assert.Equal(new[] { "boot", "battle", "map", "battle", "map", "sim", "opening", "user_name_input" }, scenes);
			Assert.Equal(new[] { "[Drama] The tutorial data is ready.", "[Drama] The first battle begins.", "[Drama] Sink the enemy ships.", "[Drama] The battle is won.",
				"[Drama] The sea chart shows the next port.", "[Drama] A second fleet blocks the way.", "[Drama] The second battle begins.", "[Drama] The way is open.",
				"[Drama] The home port lies ahead.", "[Drama] This is your home port.", "[Drama] The voyage begins.", "[Drama] Tell us your name, captain." }, dramas);
			// The home port's drama plays once the home port has loaded.
			Assert.True(homePortLoaded);
			Assert.Equal((int)TutorialIntroDef.InputName, player.IntroTutorial);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<UserNameInputWindow>());
			Assert.False(TutorialManager.IsIntroDone);

			// The restart goes on from the name input: its button and the confirm dialog's yes (the
			// example taps them) register the name, and the intro goes on through the download in
			// boot to the game summary on the map, whose ring marks the header's leader button, then
			// the first hero of the leader list: that hero becomes the leader and the intro ends.
			Host.Reset();
			scenes = TestBoot.RunUntil(seen => Ring() != null, 12000);
			Assert.Equal(new[] { "boot", "user_name_input", "boot", "map" }, scenes);
			Assert.True(TutorialManager.IsIntroTutorialPlaying(TutorialIntroDef.GameSummary));
			GameObject button = SingletonBase<UIPlayerParameter>.Instance.GetLeaderSetButton.GetLeaderButton.gameObject;
			Assert.Equal(button, Field<GameObject>(Ring(), "m_target"));
			Ring().circle.gameObject.SendMessage("OnClick");
			FramesUntil(() => Ring() != null && Field<GameObject>(Ring(), "m_target") == SelectTabMenu.s_select_tab_menu.m_list.m_items[0].icon.gameObject);
			string hero = SelectTabMenu.s_select_tab_menu.m_list.m_items[0].ItemData.personal_id.ToString();
			Ring().circle.gameObject.SendMessage("OnClick");
			FramesUntil(() => player.IntroTutorial == (int)TutorialIntroDef.End && TutorialManager.IsIntroDone && player.Formation.GetValueOrDefault("user_hero_id") == hero);
			Assert.Equal("Captain", player.Name);
			// The intro's end claims its achievement, and its reward screen shows.
			FramesUntil(() => UnityEngine.Object.FindObjectsOfType<MapQuestClearDirection>().Length == 1 && TestServers.Server.ArenaOf(player).ReceivedAchievements.Contains(1));
			// The boot's download and common load (the localized text among them) ran in the wait phase, before the summary.
			Assert.Equal("Options", Localization.Get("SIM_UI_OPTION"));
		}

		static void Frames(int n = 10)
		{
			for (int i = 0; i < n; i++) Host.Frame();
		}

		// A tap on what the prefab's button carries (listener, toggle or button).
		static void Tap(Component button)
		{
			Assert.True(button.gameObject.activeInHierarchy || button is UIEventListener, button.name + " is hidden");
			button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Frames();
		}

		// A phase's bit in the in-game tutorial progress.
		static long Bit(TutorialIngameDef phase) => 1L << (int)phase;

		// The tutorial's ring that waits for a tap, and what it marks.
		static FocusCircle Ring() => UnityEngine.Object.FindObjectsOfType<FocusCircle>().SingleOrDefault(c => c.eventTouched != null && c.gameObject.activeInHierarchy);
		static GameObject Marked() => Ring() == null ? null : Field<GameObject>(Ring(), "m_target");

		static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
		}

		static T Only<T>() where T : UnityEngine.Object
		{
			return Assert.Single(UnityEngine.Object.FindObjectsOfType<T>());
		}

		// The home port's option button (SimMainUITab.OnClickOptionButton opens the window so),
		// then the tab's toggle tapped; gives the tab's content.
		static T OpenOptionTab<T>(int tab) where T : MonoBehaviour
		{
			OptionWindow option = OptionWindow.CreateAndOpen();
			Frames();
			Tap(option.GetComponent<ScrollListWithTabWindow>().m_toggles[tab]);
			return Only<T>();
		}

		static bool[] Switches(OptionContents02 tab)
		{
			var buttons = Field<UIButton[]>(tab, "m_buttons");
			var shown = new bool[(int)GameFunction.Type.MAX];
			for (int i = 0; i < shown.Length; i++)
			{
				Assert.NotEqual(buttons[i * 2].GetComponent<UIToggle>().value, buttons[i * 2 + 1].GetComponent<UIToggle>().value);
				shown[i] = buttons[i * 2].GetComponent<UIToggle>().value;
			}
			return shown;
		}

		// The settings tab's switches, set from the home port's options window, show at once, are saved
		// and shown again in the window after a restart of the program; a new install shows the
		// language the game runs in, English.
		[Fact]
		public void TheSettingsTabsSwitchesAreShownAgainAfterARestart()
		{
			TestBoot.IntoHomePort();
			// No language saved yet, as on a new install (the test's own call).
			PlayerPrefs.DeleteKey("GameFunction_LANG");
			var tab = OpenOptionTab<OptionContents02>(1);
			Assert.False(Switches(tab)[(int)GameFunction.Type.LANG]);
			// The switches start the other way round from where the taps leave them (the test's own calls).
			foreach (var type in new[] { GameFunction.Type.BGM, GameFunction.Type.SKIP, GameFunction.Type.LANG })
			{
				GameFunction.SetFunctionEnable(type, true);
			}
			GameFunction.SetFunctionEnable(GameFunction.Type.SE, false);
			GameFunction.SetFunctionEnable(GameFunction.Type.AUTO_SKILL, false);
			// Function i's on button is button 2·i, its off button 2·i+1: BGM, SE and skip on, BGM and skip off,
			// English, auto skill off and on again.
			var buttons = Field<UIButton[]>(tab, "m_buttons");
			foreach (int button in new[] { 0, 2, 6, 1, 7, 9, 13, 12 })
			{
				Tap(buttons[button]);
			}
			// The window shows the taps at once (each function's two buttons are one toggle group) ...
			bool[] now = Switches(tab);
			Assert.Equal(new[] { false, true, false, false, true }, Array.ConvertAll(new[] { GameFunction.Type.BGM, GameFunction.Type.SE,
				GameFunction.Type.SKIP, GameFunction.Type.LANG, GameFunction.Type.AUTO_SKILL }, type => now[(int)type]));

			// ... and again after a restart.
			Host.Reset();
			Assert.Contains("sim", TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone, 12000));
			bool[] shown = Switches(OpenOptionTab<OptionContents02>(1));
			Assert.False(shown[(int)GameFunction.Type.BGM]);
			Assert.True(shown[(int)GameFunction.Type.SE]);
			Assert.False(shown[(int)GameFunction.Type.SKIP]);
			Assert.False(shown[(int)GameFunction.Type.LANG]);
			Assert.True(shown[(int)GameFunction.Type.AUTO_SKILL]);
			Assert.False(GameFunction.IsEnabled_BGM());
			Assert.False(GameFunction.IsSkipDrama());
		}

		// The other tab's opening button: the opening's data, not on the device (the
		// test's own call, as a cache clear leaves it), comes down and is loaded; the movie's
		// screen is set up and its skip button goes back to the home port.
		[Fact]
		public void TheOpeningFromTheOptionsComesDownAndItsSkipGoesBackToTheHomePort()
		{
			TestBoot.IntoHomePort();
			DownloadData data = ABD.CategoryDictionary["opening"][0];
			System.IO.File.Delete(ABD.GetAssetDownloadPath() + AssetBundleDownload.FileName(data));
			data.state = DownloadData.STATE.NOT_EXISTS;
			Tap(Field<UIEventListener>(OpenOptionTab<OptionContents03>(2), "m_opening"));
			OpeningMain opening = null;
			FramesUntil(() => (opening = UnityEngine.Object.FindObjectsOfType<OpeningMain>().FirstOrDefault()) != null && Field<GameObject>(opening, "m_skip_button")?.activeSelf == true, 3000);
			Tap(Field<GameObject>(opening, "m_skip_button").GetComponent<UIEventListener>());
			FramesUntil(() => SceneManager.CurrentScene?.name == "sim" && SimMain.GetSimMain() != null && SceneManager.IsDone, 3000);
		}

		// Each page of the options window opens the address that get_url gave
		// (NetworkContext) in the web view, and the page's close message clears it; the terms were
		// consented to on the way in (the policy dialog of the start).
		[Fact]
		public void EachPageOfTheOptionsOpensItsAddressFromTheServerInTheWebView()
		{
			var player = TestBoot.IntoHomePort();
			Assert.Equal(1, player.KiyakuConsent);
			string server = TestServers.Server.BaseUrl;

			var other = OpenOptionTab<OptionContents03>(2);
			var pages = new (string button, Func<string> url)[]
			{
				("m_policy", () => NetworkContext.policyWebURL),
				("m_eula", () => NetworkContext.eulaWebURL),
				("m_privacy_policy", () => NetworkContext.privacy_policyWebURL),
				("m_help", () => NetworkContext.helpWebURL),
				("m_credit", () => NetworkContext.creditURL),
			};
			foreach (var page in pages)
			{
				Tap(Field<UIEventListener>(other, page.button));
				WebViewObject view = Only<WebViewObject>();
				Assert.StartsWith(server, page.url());
				Assert.Equal(page.url(), view.Url);
				Assert.True(view.GetVisibility());
				view.SendMessageFromPage("close");
				Frames();
				Assert.Empty(UnityEngine.Object.FindObjectsOfType<WebViewObject>());
			}

			// The notices page; an error told in a system dialog over it (the debug page's DO
			// TIMEOUT asks for one) hides it until the dialog is closed.
			Tap(Field<UIEventListener>(other, "m_information"));
			WebViewObject notices = Only<WebViewObject>();
			Assert.Equal((server + "/notice/", true), (notices.Url, notices.GetVisibility()));
			TapGUI("DEBUG");
			TapGUI("System");
			TapGUI("DO\nTIMEOUT");
			FramesUntil(() => UnityEngine.Object.FindObjectsOfType<SystemDialog>().Length == 1 && Field<bool>(Only<SystemDialog>(), "m_tween_finished"), 3000);
			Assert.False(notices.GetVisibility());
			Tap(Field<UIEventListener>(Only<SystemDialog>(), "m_btn_long"));
			FramesUntil(() => UnityEngine.Object.FindObjectsOfType<SystemDialog>().Length == 0, 3000);
			Assert.True(notices.GetVisibility());
			notices.SendMessageFromPage("close");
			Frames();

			var profile = OpenOptionTab<OptionContents01>(0);
			Tap(Field<UIEventListener>(profile, "m_picturebook_button"));
			Assert.StartsWith(server, NetworkContext.pictureBookURL);
			Assert.Equal(NetworkContext.pictureBookURL, Only<WebViewObject>().Url);
		}

		static WebViewObject OpenPage<T>(string name, out T page) where T : ActionWebView
		{
			page = new GameObject(name).AddComponent<T>();
			Host.Frame();
			WebViewObject[] views = UnityEngine.Object.FindObjectsOfType<WebViewObject>();
			Assert.Single(views);
			return views[0];
		}

		// Frames until the condition holds, in wall time (the servers answer so).
		static void FramesUntil(Func<bool> until, int frames)
		{
			var clock = Stopwatch.StartNew();
			for (int i = 0; (i < frames || clock.ElapsedMilliseconds < 30000) && !until(); i++)
			{
				Host.Frame();
				if (i >= frames) Thread.Sleep(1);
			}
			Assert.True(until());
		}

		// The options' SNS row binds the Facebook account (the stand-in's) to the player's
		// account through the account server; on another device the login scene's Facebook button
		// logs in with it to that same account and goes on to the game.
		[Fact]
		public void TheFacebookAccountBoundInTheOptionsLogsInOnAnotherDevice()
		{
			try
			{
				TestBoot.IntoHomePort();
				string account = gossoLoginTool.gossoGameAccount;
				FB.StandInAccount = new AccessToken("token", "fb-" + Guid.NewGuid().ToString("N"), DateTime.Now.AddDays(1), new[] { "public_profile" });
				var other = OpenOptionTab<OptionContents03>(2);
				var row = Field<UIEventListener>(other, "m_sns_loging");
				string login = row.GetComponent<UILabel>().text;
				Tap(row);
				Tap(Field<UIEventListener>(Only<OptionSNSLogin>(), "m_btn_main"));
				FramesUntil(() => gossoLoginTool.gossoGameIsBind == "1" && UnityEngine.Object.FindObjectsOfType<OptionSNSLogin>().Length == 0, 3000);
				Assert.NotEqual(login, row.GetComponent<UILabel>().text);

				// Another device: no saved account, the login scene's Facebook button.
				Host.Reset();
				SystemInfo.StandInDevice = "p10-sns-" + Guid.NewGuid().ToString("N");
				gossoLoginTool.DeleteAccountData();
				TestBoot.NewProcess();
				gossoGameLoginUI ui = null;
				FramesUntil(() => (ui = UnityEngine.Object.FindObjectsOfType<gossoGameLoginUI>().FirstOrDefault()) != null && !ui.m_lockView.enabled, 3000);
				Tap(ui.FB_btn);
				FramesUntil(() => SceneManager.CurrentScene?.name == "boot", 3000);
				Assert.Equal(account, gossoLoginTool.gossoGameAccount);
				Assert.Equal("1", gossoLoginTool.gossoGameIsBind);
				FramesUntil(() => SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);
			}
			finally
			{
				SystemInfo.StandInDevice = null;
				FB.StandInAccount = null;
				FB.LogOut();
			}
		}

		// A Facebook account already bound to another player, chosen in this player's SNS
		// row, is offered as a switch (the open id check answers "bound"); its yes goes back to the
		// login scene, whose Facebook button logs in to the player that the account is bound to.
		[Fact]
		public void AFacebookAccountBoundToAnotherPlayerIsOfferedAsASwitchToThatPlayer()
		{
			try
			{
				TestBoot.IntoHomePort();
				string bound = gossoLoginTool.gossoGameAccount;
				FB.StandInAccount = new AccessToken("token", "fb-" + Guid.NewGuid().ToString("N"), DateTime.Now.AddDays(1), new[] { "public_profile" });
				// The test's own call on the account server: the Facebook account is bound to that player.
				gossoLoginTool.BindOpenIdAsync(FB.StandInAccount.UserId, "facebook", (ok, r) => Assert.True(ok), false);

				TestBoot.IntoHomePort();
				Assert.NotEqual(bound, gossoLoginTool.gossoGameAccount);
				Tap(Field<UIEventListener>(OpenOptionTab<OptionContents03>(2), "m_sns_loging"));
				Tap(Field<UIEventListener>(Only<OptionSNSLogin>(), "m_btn_main"));
				DialogBase dialog = null;
				FramesUntil(() => (dialog = UnityEngine.Object.FindObjectsOfType<DialogBase>().SingleOrDefault()) != null, 3000);
				Assert.Equal("OPTION_SNS_BIND_SWTICH", dialog.m_text.text);
				Tap(dialog.m_noYes.m_btn_accept);
				gossoGameLoginUI ui = null;
				FramesUntil(() => (ui = UnityEngine.Object.FindObjectsOfType<gossoGameLoginUI>().FirstOrDefault()) != null && SceneManager.IsDone && ui.FB_btn.onClick.Count > 0, 3000);
				Tap(ui.FB_btn);
				FramesUntil(() => SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);
				Assert.Equal(bound, gossoLoginTool.gossoGameAccount);
			}
			finally
			{
				SystemInfo.StandInDevice = null;
				FB.StandInAccount = null;
				FB.LogOut();
			}
		}

		// The profile tab shows the player's transfer id; the other tab's copyright dialog
		// opens and its close button closes it.
		[Fact]
		public void TheProfileShowsTheTransferIdAndTheCopyrightDialogClosesWithItsButton()
		{
			var player = TestBoot.IntoHomePort();
			Assert.EndsWith(player.Account, Field<UILabel>(OpenOptionTab<OptionContents01>(0), "m_transfer_id").text);
			Tap(Field<UIEventListener>(OpenOptionTab<OptionContents03>(2), "m_copyright"));
			Tap(Field<UIEventListener>(Only<CopyRightDialog>(), "m_close_button"));
			FramesUntil(() => UnityEngine.Object.FindObjectsOfType<CopyRightDialog>().Length == 0, 3000);
		}

		// The profile tab's download button opens the pack list; a pack not on the device
		// comes down from its cell's button (its confirm's yes), the list opens again and the
		// pack's reward, claimed on the server, shows claimed.
		[Fact]
		public void TheProfilesDownloadWindowDownloadsAPackAndClaimsItsReward()
		{
			var player = TestBoot.IntoHomePort();
			// The test's own change: the pack's first file is out of date (no record of its download).
			DownloadData data = ABD.TagDictionary["tutorial_data"][0];
			ABD.FileMD5.Remove(data.id);
			Tap(Field<UIEventListener>(OpenOptionTab<OptionContents01>(0), "m_download_button"));
			var cell = Only<PelbeNex.WarPirates.NewDownloadUnit>();
			Assert.False(cell.ButtonGetRewardUI.isEnabled);
			Tap(cell.ButtonDownloadDataUI.GetComponent<UIEventListener>());
			FramesUntil(() => UnityEngine.Object.FindObjectsOfType<DialogBase>().Length == 1, 3000);
			Tap(Only<DialogBase>().m_noYes.m_btn_accept);
			FramesUntil(() => data.state == DownloadData.STATE.EXISTS && UnityEngine.Object.FindObjectsOfType<PelbeNex.WarPirates.NewDownloadUnit>().Length == 1, 3000);
			cell = Only<PelbeNex.WarPirates.NewDownloadUnit>();
			FramesUntil(() => cell.ButtonGetRewardUI.isEnabled, 3000);
			Tap(cell.ButtonGetRewardUI.GetComponent<UIEventListener>());
			FramesUntil(() => cell.GetRewardedUI_End.activeSelf && !cell.ButtonGetRewardUI.gameObject.activeSelf, 3000);
			Assert.Contains(1, player.PreDownloadBonus);
		}

		// The profile tab's name button: the name typed is asked about by name in the
		// confirm dialog; its no sends nothing, its yes registers the name on the server, and
		// the profile shows it again after a restart.
		[Fact]
		public void TheNameChangedInTheProfileTabIsConfirmedByNameAndShownAfterARestart()
		{
			var player = TestBoot.IntoHomePort();
			Tap(Field<UIEventListener>(OpenOptionTab<OptionContents01>(0), "m_username_button"));
			var window = Only<UserNameInputWindow>();
			Field<UIInput>(window, "m_input").value = "Bosun";
			foreach (bool yes in new[] { false, true })
			{
				Tap(Field<UIButton>(window, "m_button"));
				DialogBase dialog = Only<DialogBase>();
				Assert.Contains("Bosun", dialog.m_text.text);
				Tap(yes ? dialog.m_noYes.m_btn_accept : dialog.m_noYes.m_btn_deny);
				FramesUntil(() => UnityEngine.Object.FindObjectsOfType<DialogBase>().Length == 0 && (player.Name == "Bosun") == yes, 3000);
			}
			Host.Reset();
			TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);
			Assert.Equal("Bosun", Field<UILabel>(OpenOptionTab<OptionContents01>(0), "m_player_name").text);
		}

		// A transfer password set in the options (the transfer code row) lets another
		// device take the account over in the transfer window; a wrong password is refused.
		[Fact]
		public void AnotherDeviceTakesTheAccountOverWithItsTransferPasswordOnly()
		{
			try
			{
				var owner = TestBoot.IntoHomePort();
				Tap(Field<UIEventListener>(OpenOptionTab<OptionContents03>(2), "m_transfer_code"));
				var code = Only<OptionTransfer>();
				Assert.Equal(owner.Account, Field<UILabel>(code, "m_transfer_id").text);
				Field<UIInput>(code, "m_password").value = "secret1";
				Field<UIInput>(code, "m_password_confirm").value = "secret1";
				Tap(Field<UIEventListener>(code, "m_ok_button"));
				FramesUntil(() => !string.IsNullOrEmpty(owner.TransferPassword), 3000);

				// Another device, which holds no account of its own yet.
				var other = TestBoot.IntoHomePort();
				Assert.NotEqual(owner, other);
				Tap(Field<UIEventListener>(OpenOptionTab<OptionContents03>(2), "m_transfer"));
				var transfer = Only<DataTransferWindow>();
				Field<UIInput>(transfer, "m_account_id").value = owner.Account;
				Field<UIInput>(transfer, "m_password").value = "secret2";
				Tap(Field<UIEventListener>(transfer, "m_ok_button"));
				// The refusal, which the window leaves to the default handling, is told in a dialog.
				FramesUntil(() => UnityEngine.Object.FindObjectsOfType<SystemDialog>().Length == 1 && Field<bool>(Only<SystemDialog>(), "m_tween_finished"), 3000);
				Assert.StartsWith("wrong account id", Field<UILabel>(Only<SystemDialog>(), "m_lbl_context").text);
				Tap(Field<UIEventListener>(Only<SystemDialog>(), "m_btn_long"));
				FramesUntil(() => UnityEngine.Object.FindObjectsOfType<SystemDialog>().Length == 0, 3000);
				Assert.NotNull(owner.TransferPassword);
				Assert.Equal(other.Account, PlayerPrefs.GetString("account_id"));

				Field<UIInput>(transfer, "m_password").value = "secret1";
				Tap(Field<UIEventListener>(transfer, "m_ok_button"));
				FramesUntil(() => PlayerPrefs.GetString("account_id") == owner.Account, 3000);
				Assert.Null(owner.TransferPassword);
				// The game starts again (SceneManager.ReDownload) into the home port, logged in to the owner's account.
				Assert.Contains("boot", TestBoot.RunUntil(seen => seen.Contains("boot"), 12000));
				TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);
				Assert.Equal(owner.Account, PlayerPrefs.GetString("account_id"));

				// A refused transfer on a device that took an account over keeps the saved hash it logs in with.
				string hash = PlayerPrefs.GetString("account_hash");
				Tap(Field<UIEventListener>(OpenOptionTab<OptionContents03>(2), "m_transfer"));
				transfer = Only<DataTransferWindow>();
				Field<UIInput>(transfer, "m_account_id").value = owner.Account;
				Field<UIInput>(transfer, "m_password").value = "secret2";
				Tap(Field<UIEventListener>(transfer, "m_ok_button"));
				FramesUntil(() => UnityEngine.Object.FindObjectsOfType<SystemDialog>().Length == 1 && Field<bool>(Only<SystemDialog>(), "m_tween_finished"), 3000);
				Tap(Field<UIEventListener>(Only<SystemDialog>(), "m_btn_long"));
				FramesUntil(() => UnityEngine.Object.FindObjectsOfType<SystemDialog>().Length == 0, 3000);
				Assert.Equal(LoginUtil.CreateHash("secret1"), hash);
				Assert.Equal(hash, PlayerPrefs.GetString("account_hash"));
			}
			finally
			{
				// This machine's device is not the one that took the account over.
				SystemInfo.StandInDevice = null;
				PlayerPrefs.DeleteKey("account_hash");
			}
		}

		// The start's policy dialog (terms renewed since the player's consent) shows the
		// terms page from get_url in the web view on its read button; the page's close message
		// hides it, and the accept sends the consent and goes on to the home port.
		[Fact]
		public void ThePolicyDialogsReadButtonShowsTheTermsPageBeforeTheConsent()
		{
			var player = TestBoot.IntoHomePort();
			player.KiyakuConsent = 0;
			Host.Reset();
			TestBoot.NewProcess();
			FramesUntil(() => UnityEngine.Object.FindObjectsOfType<PolicyDialog>().Length > 0, 3000);
			PolicyDialog dialog = Only<PolicyDialog>();
			Tap(dialog.m_button_confirm);
			WebViewObject view = Only<WebViewObject>();
			Assert.Equal(NetworkContext.policyWebURL, view.Url);
			Assert.True(view.GetVisibility());
			view.SendMessageFromPage("close");
			Assert.False(view.GetVisibility());
			Tap(dialog.m_button_accept);
			FramesUntil(() => player.KiyakuConsent == 1 && SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);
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

		// The sample user data that a tutorial phase plays with is read as the server's reply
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

		static void TapGUI(string label)
		{
			GUI.StandInTap = label;
			Frames(3);
			Assert.Null(GUI.StandInTap);
		}

		// The debug button of the boot scene's debug menu opens the top page, which opens
		// each page and takes it back (leaving the tutorial page puts back the in-game progress the
		// server gave); the home page's commands change the player's data on the server.
		[Fact]
		public void TheDebugMenuOpensEachPageAndItsCommandsReachTheServer()
		{
			var player = TestBoot.IntoHomePort();
			DebugManager debug = Only<DebugManager>();
			TapGUI("DEBUG");
			Assert.Equal(DebugState.Top, Field<DebugState>(debug, "m_state"));
			foreach (AbstractDebugMenu page in debug.debug_menu.Where(m => m.ThisState() != DebugState.Top))
			{
				TapGUI(page.GetMenuName());
				Assert.Equal(page.ThisState(), Field<DebugState>(debug, "m_state"));
				TapGUI("Back");
				Assert.Equal(page.PrevState(), Field<DebugState>(debug, "m_state"));
				if (page.PrevState() != DebugState.Top) TapGUI("DEBUG");
			}
			Assert.True(TutorialManager.IsIngameTutorialDone(TutorialIngameDef.SIM_Landmark));

			int ships = player.Ships.Count;
			TapGUI("SIM");
			TapGUI("ADD SHIP");
			TapGUI("ADD FRIEND");
			FramesUntil(() => player.Ships.Count == ships + 1 && !WWW.AnyPending, 3000);

			// With the crew window open on a hero, RELEASE ALL takes its crew off on the server.
			long hero = (long)player.Heroes[0]["user_hero_id"];
			var crew = new Dictionary<string, object> { ["user_crew_id"] = 9201L, ["user_hero_id"] = hero, ["crew_id"] = 1, ["level"] = 1, ["rarity"] = 1, ["name"] = "crew" };
			player.Crews.Add(crew);
			TapGUI("Back");
			TapGUI("GetUserData");
			// The friend request that ADD FRIEND made is among the player's friends, as received (2).
			FramesUntil(() => UserDataManager.Crews.ContainsKey(9201L) && UserDataManager.Friends.Values.Count(f => f.status == 2) == 1, 3000);
			CrewSettingWindow.Create().OpenWindow(hero, null);
			TapGUI("SIM");
			TapGUI("RELEASE ALL");
			FramesUntil(() => (long)crew["user_hero_id"] == 0, 3000);

			// The ship ADD SHIP added is one the ship table holds: after a restart the home port's
			// tutorial check, which reads each ship's type for the defence phase, goes on unhurt.
			player.IngameTutorial = ~Bit(TutorialIngameDef.SIM_GADefenseSetting);
			var faults = new List<string>();
			Application.LogCallback log = (text, trace, type) => { if (type == LogType.Exception) faults.Add(text + trace); };
			Application.logMessageReceived += log;
			try
			{
				Host.Reset();
				TestBoot.RunUntil(seen => faults.Count > 0 || SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
				Frames();
			}
			finally
			{
				Application.logMessageReceived -= log;
			}
			Assert.Empty(faults);
		}

		// The system page: once the game's session is deleted, the server's forced relogin is
		// told in a dialog whose button logs in again, and the requests go through after it.
		[Fact]
		public void ADeletedSessionLogsInAgainFromTheDialog()
		{
			TestBoot.IntoHomePort();
			TapGUI("DEBUG");
			TapGUI("System");
			TapGUI("DELETE SESSION:SIM\n");
			TapGUI("GetUserData");
			FramesUntil(() => UnityEngine.Object.FindObjectsOfType<SystemDialog>().Length == 1 && Field<bool>(Only<SystemDialog>(), "m_tween_finished"), 3000);
			Tap(Field<UIEventListener>(Only<SystemDialog>(), "m_btn_long"));
			Assert.Contains("boot", TestBoot.RunUntil(seen => seen.Contains("boot"), 12000));
			TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);
			Assert.True(Run(GameGetUserDataRequest.Create()).success);
		}

		// The tutorial page: its in-game switch and a tutorial tapped in its list, the
		// page left, the home port plays that finished tutorial again when it is entered next.
		[Fact]
		public void TheDebugTutorialPagePlaysThePickedIngameTutorialAgain()
		{
			TestBoot.IntoHomePort();
			FramesUntil(() => !TutorialManager.IsTutorial, 3000);
			try
			{
				TapGUI("DEBUG");
				TapGUI("Tutorial");
				TapGUI("DEBUG INGAME");
				TapGUI(TutorialIngameDef.SIM_Landmark.ToString());
				TapGUI("Back");
				SimMain.ChangeSceneFromSim("map", SceneManager.Type.Object, true, true, true, true, true, true);
				TestBoot.RunUntil(seen => seen.Contains("map") && SceneManager.IsDone, 3000);
				SceneManager.BackScene();
				FramesUntil(() => TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.SIM_Landmark), 3000);
			}
			finally
			{
				SingletonBase<DebugTutorial>.Instance.ingame.do_debug = false;
				SystemInfo.StandInDevice = null;
			}
		}

		#region Followed again with other input

		// The tool page: DEBUG BATTLE goes to the title scene, which loads (its Start
		// switches on the UI camera), and the home page's AGITO there goes back to the home port.
		[Fact]
		public void TheToolPagesDebugBattleOpensTheTitleWhoseHomePageGoesBackToTheHomePort()
		{
			TestBoot.IntoHomePort();
			TapGUI("DEBUG");
			TapGUI("TOOL");
			TapGUI("DEBUG BATTLE");
			TestBoot.RunUntil(seen => UnityEngine.Object.FindObjectsOfType<Title>().Any(t => t.IsSceneLoadCompleted()) && SceneManager.IsDone, 3000);
			Assert.True(Only<Title>().IsSceneLoadCompleted());
			TapGUI("Back");
			TapGUI("SIM");
			TapGUI("AGITO");
			TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 6000);
			Assert.Equal("sim", SceneManager.CurrentScene.name);
		}

		#endregion

		// The scene select's account list: a new account with the longest prefix it takes (six
		// characters, then the ten-digit time) is registered on the server and the game starts.
		[Fact]
		public void ANewDebugAccountWithTheLongestPrefixIsRegisteredAndTheGameStarts()
		{
			TestBoot.IntoHomePort();
			PlayerPrefs.SetString("new_account_prefix", "abcdef");
			var accounts = new GameObject("debug_accounts").AddComponent<DebugAccountDataSave>();
			accounts.StartGame("test", string.Empty, "memo", null);
			Assert.Contains("boot", TestBoot.RunUntil(seen => seen.Contains("boot"), 3000));
		}

		// The help tab's invite button: the invite page's address comes from the server.
		[Fact]
		public void TheInviteButtonGetsThePlayersInvitePageAndAnEmptyKeyIsRefused()
		{
			var player = LoginGame("p10-invite-" + Guid.NewGuid().ToString("N"));
			var invite = Run(AtomAtomInviteRequest.Create("sen_no_kaizoku_invite", 2));
			Assert.True(invite.success);
			Assert.Equal(TestServers.Server.BaseUrl + "/invite/sen_no_kaizoku_invite?user=" + player.UserId, ((AtomAtomInviteResponse)invite.response).invite_url);
			Assert.False(Run(AtomAtomInviteRequest.Create("", 2), r => true).success);
		}

		// The system page's BLOCK LOAD: while the block is on, the queued data waits unloaded.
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

		// The in-game phases: a restart goes on past the phases the server holds done (the
		// market's) to the next one whose condition holds (the job change's, once its quest is
		// cleared), which is walked through and reported.
		[Fact]
		public void TheHomePortPlaysItsIngameTutorialsInTurnAndARestartGoesOnPastTheDoneOnes()
		{
			try
			{
				var player = TestBoot.IntoHomePort();
				FramesUntil(() => !TutorialManager.IsTutorial);
				Assert.Equal(Bit(TutorialIngameDef.SIM_Landmark), player.IngameTutorial);
				// The test's own calls on the stand-in server: the quest that opens the job change is
				// cleared, and the player holds the training camp and the job change's vortex.
				player.ClearedQuests.Add((int)BaseDataManager.GetDefineData(DefineDataType.JOB_CHANGE_OPEN_QUEST_ID));
				foreach (var type in new[] { GameDefine.LandmarkType.Training, GameDefine.LandmarkType.Transform })
					player.Home.Landmarks.Add(new StandInServer.HomeLandmark { Id = 20 + (int)type, LandmarkId = 20 + (int)type, Type = (int)type });
				Host.Reset();
				TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
				WalkThroughTheJobChange();
				FramesUntil(() => player.IngameTutorial == (Bit(TutorialIngameDef.SIM_Landmark) | Bit(TutorialIngameDef.SIM_JobChange)) && !TutorialManager.IsTutorial);
			}
			finally
			{
				SystemInfo.StandInDevice = null;
			}
		}

		// The in-game phases a new player meets playing on: quests 1 and 2 won from the chart, the training camp's
		// icon takes no tap (its button locked) while its tutorial has not played; quest 3 won, the home port walks the
		// job change; quests 10 and 106 cleared, the home port plays the training tutorial, and the training camp's and
		// the vortex's icons are free, the training camp's opening the compose scene.
		[Fact]
		public void PlayingOnTheJobChangeAndTrainingTutorialsStartAfterTheirQuestsAndFreeTheirIcons()
		{
			var player = TestBoot.IntoHomePort();
			// The test's own calls: another player, and the others, friends to take as helpers, the stamina a player waits
			// for, the auto mode chosen in an earlier battle.
			Part04BattleTests.Login("dev-part10-helper");
			foreach (var other in TestServers.Server.PlayersByAccount.Values.Where(o => o != player)) TestServers.Server.ArenaOf(player).Friends[other.UserId] = StandInServer.FriendFriend;
			player.Home.Stamina = player.Home.StaminaMax;
			PlayerPrefs.SetInt("btl_skill_auto", (int)AUTO_MODE.ON);
			Host.Reset();
			TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
			UIButton Button(SIM_ICON_TYPE icon) => SimMain.GetSimMain().GetIconManager.GetIcon(icon).GetComponent<UIButton>();
			WinQuest(player, 1, 1);
			WinQuest(player, 2, 2);
			Assert.False(Button(SIM_ICON_TYPE.TRAINING).isEnabled);
			WinQuest(player, 3, 3);
			WalkThroughTheJobChange();
			FramesUntil(() => player.IngameTutorial == (Bit(TutorialIngameDef.SIM_Landmark) | Bit(TutorialIngameDef.SIM_JobChange)) && !TutorialManager.IsTutorial);
			// The test's own call: area 2's quests cleared.
			player.ClearedQuests.UnionWith(new[] { 10, 106 });
			SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.sim));
			FramesUntil(() => (player.IngameTutorial & Bit(TutorialIngameDef.SIM_Training)) != 0 && !TutorialManager.IsTutorial && SimMain.GetSimMain()?.IsSceneLoadCompleted() == true);
			Assert.True(Button(SIM_ICON_TYPE.TRAINING).isEnabled && Button(SIM_ICON_TYPE.VORTEX).isEnabled);
			Button(SIM_ICON_TYPE.TRAINING).SendMessage("OnClick");
			FramesUntil(() => SceneManager.CurrentScene.name == "compose" && SceneManager.IsDone);
		}

		// A quest won by play from the home port: the map button, the quest won from its hub on the first chart (as
		// Part05HomeTests.Win wins it); then the chart's home port button.
		static void WinQuest(StandInServer.GamePlayer player, int quest, int hub)
		{
			Part05HomeTests.IntoMap("map");
			Part05HomeTests.Win(player, "map", 1, hub, "quest" + quest);
			MapMain map = SingletonBase<MapMain>.Instance;
			TestBoot.RunUntil(seen => UIEventListener.Get(map.m_map_ui.m_obj_sim_button).onClick != null && !map.IsProcExec(), 600);
			map.m_map_ui.m_obj_sim_button.SendMessage("OnClick");
			TestBoot.RunUntil(seen => SceneManager.CurrentScene.name == "sim" && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
		}

		// The crew phases: once the player holds a crew that no hero carries (and the inn),
		// the ring marks the inn's hero list icon, whose tap opens the hero list; a hero tapped
		// there, the ring marks its crew slot, which opens the crew setting, then the hero's empty
		// slot, the crew in the list, the set button and the dialog's OK: the crew goes on board.
		// The second phase follows at once: the ring marks the crew on board, the reinforce button
		// and the dialog's OK, and the crew is raised; the server hears of both phases.
		[Fact]
		public void TheHomePortWalksTheCrewTutorialsFromTheInnToTheCrewsReinforcement()
		{
			var faults = new List<string>();
			Application.LogCallback log = (text, trace, type) => { if (type == LogType.Exception) lock (faults) faults.Add(text + trace); };
			void Until(Func<bool> until)
			{
				try { FramesUntil(until); }
				catch (Exception e) { throw new Exception("ring on " + Marked()?.name + "; faults: " + string.Join("\n", faults.Distinct().Take(3)), e); }
			}
			try
			{
				var player = TestBoot.IntoHomePort();
				// The test's own calls on the stand-in server: a crew on no hero, and the inn.
				var crew = new Dictionary<string, object> { ["user_crew_id"] = 9101L, ["user_hero_id"] = 0L, ["crew_id"] = 1, ["level"] = 1, ["rarity"] = 1, ["name"] = "crew" };
				player.Crews.Add(crew);
				var inn = GameDefine.LandmarkType.HeroList;
				player.Home.Landmarks.Add(new StandInServer.HomeLandmark { Id = 20 + (int)inn, LandmarkId = 20 + (int)inn, Type = (int)inn });
				Application.logMessageReceived += log;
				Host.Reset();
				TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
				SimMain sim = SimMain.GetSimMain();
				Until(() => UnityEngine.Object.FindObjectsOfType<PointingArrow>().Any());
				Assert.Equal(sim.GetIconManager.GetIcon(SIM_ICON_TYPE.HERO_LIST).gameObject, Marked());
				Ring().circle.gameObject.SendMessage("OnClick");
				HeroListWindowNew list = sim.GetSimUI.m_hero_list_new;
				// The hero list's close button is held until a hero is tapped.
				Until(() => !list.m_full_window.m_close_button.GetComponent<UIButton>().isEnabled && !list.HeroInfo.Param.IsPreviewFading);
				var hero = list.UseHeroList.ListingIcons[0];
				Field<UIButton>(hero.icon, "m_ui_button").gameObject.SendMessage("OnClick");
				Until(() => Marked() == list.HeroInfo.Attachment.CrewSlot.gameObject);
				Ring().circle.gameObject.SendMessage("OnClick");
				Until(() => CrewSettingWindow.Instance != null && Marked() == CrewSettingWindow.Instance.HeroPart.GetTutorialEmptyCrewIcon()?.gameObject);
				CrewSettingWindow window = CrewSettingWindow.Instance;
				// The player taps each ring once the crew's info has slid in.
				foreach (Func<GameObject> next in new Func<GameObject>[] { () => window.CrewPart.GetTutorialCrewIcon().gameObject, () => window.CrewPart.GetSetButton().gameObject, () => window.Dialog.GetTutorialSetOkBtn() })
				{
					Ring().circle.gameObject.SendMessage("OnClick");
					Until(() => Marked() == next() && !Field<TweenPosition>(window.CrewPart, "m_tween_pos").enabled);
				}
				Ring().circle.gameObject.SendMessage("OnClick");
				Until(() => (long)crew["user_hero_id"] == hero.UserData.user_hero_id && Marked() != null && Marked() == window.HeroPart.GetTutorialUpgradableCrewIcon()?.gameObject);
				foreach (Func<GameObject> next in new Func<GameObject>[] { () => window.HeroPart.GetTutorialReinforceButton(), () => window.Dialog.GetTutorialReinforceOkBtn() })
				{
					Ring().circle.gameObject.SendMessage("OnClick");
					Until(() => Marked() == next());
				}
				Ring().circle.gameObject.SendMessage("OnClick");
				long done = Bit(TutorialIngameDef.SIM_Landmark) | Bit(TutorialIngameDef.SIM_TreatCrew) | Bit(TutorialIngameDef.SIM_TreatCrew2);
				Until(() => (int)crew["level"] == 2 && player.IngameTutorial == done && !TutorialManager.IsTutorial);
				// The second phase's first step is tried again each frame (its fault logged, as Unity
				// does) until the reply that set the crew on board has come; no other step faults.
				Assert.All(faults, f => Assert.Contains("TutorialTreatCrew2.Init_tap_crew", f));
			}
			finally
			{
				Application.logMessageReceived -= log;
				SystemInfo.StandInDevice = null;
			}
		}

		// The job change's walk-through, as its drama's steps go: the camera goes to the vortex and
		// then to the training camp, whose icon the ring marks; the player's tap on the ring opens
		// the compose scene, where the ring marks the job change button, and a tap there opens the
		// job change step, whose page lists the player's heroes to choose from.
		static void WalkThroughTheJobChange()
		{
			FocusCircle Ring() => UnityEngine.Object.FindObjectsOfType<FocusCircle>().SingleOrDefault(c => c.eventTouched != null);
			FramesUntil(() => Ring() != null);
			Assert.Equal(SimMain.GetSimMain().GetIconManager.GetIcon(SIM_ICON_TYPE.TRAINING).gameObject, Field<GameObject>(Ring(), "m_target"));
			Ring().circle.gameObject.SendMessage("OnClick");
			ComposeMain compose = null;
			FramesUntil(() => (compose = UnityEngine.Object.FindObjectsOfType<ComposeMain>().FirstOrDefault()) != null && Ring() != null);
			Assert.Equal(compose.Top.m_jobchange_button.gameObject, Field<GameObject>(Ring(), "m_target"));
			Assert.False(Field<UILabel>(compose.Top, "m_chara_serif").gameObject.activeInHierarchy);	// the guide's balloon and line hidden
			Ring().circle.gameObject.SendMessage("OnClick");
			GameObject[] pages = Field<GameObject[]>(compose, "m_pages");
			Assert.Equal(new[] { false, false, false, true }, Array.ConvertAll(pages, p => p.activeSelf));
			Assert.Equal(UserDataManager.Heroes.Count, pages[3].GetComponentsInChildren<HeroIcon>().Length);
		}

		// The market's phase, which every new player gets first: the home port's ring marks
		// the market, whose tap (once the camera is there) selects it, then the building's info
		// button, whose tap shows the market's level; the server hears of the phase.
		[Fact]
		public void TheHomePortWalksTheMarketTutorialFromTheMarketToItsInfoButton()
		{
			try
			{
				var player = TestBoot.IntoHomePort();
				// The test's own call on the stand-in server: the phase that IntoHomePort set done is not.
				player.IngameTutorial = 0;
				Host.Reset();
				TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
				FramesUntil(() => UnityEngine.Object.FindObjectsOfType<PointingArrow>().Any());
				SimBuilding market = Marked().GetComponent<SimBuilding>();
				Assert.Equal(TutorialLandmark_1.MARKET_ID, UserDataManager.Landmarks[market.m_landmark_user_id].landmark_id);
				Ring().circle.gameObject.SendMessage("OnClick");
				SimBuildingSetUI buttons = SimMain.GetSimMain().GetSimUI.m_building_set_ui;
				FramesUntil(() => Marked() == buttons.InfoButton1);
				Assert.False(buttons.m_info_label.gameObject.activeSelf);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => player.IngameTutorial == 1L << (int)TutorialIngameDef.SIM_Landmark && !TutorialManager.IsTutorial);
				Assert.True(buttons.m_info_label.gameObject.activeSelf);
				Assert.Equal("Lv " + UserDataManager.Landmarks[market.m_landmark_user_id].level, buttons.m_info_label.text);
				Assert.Empty(UnityEngine.Object.FindObjectsOfType<FocusCircle>().Where(c => c.gameObject.activeInHierarchy));
				// The debug tutorial page, opened and left, puts back the progress the server
				// holds, the phase done since the boot among it.
				TapGUI("DEBUG");
				TapGUI("Tutorial");
				TapGUI("Back");
				Assert.True(TutorialManager.IsIngameTutorialDone(TutorialIngameDef.SIM_Landmark));
			}
			finally
			{
				SystemInfo.StandInDevice = null;
			}
		}

		// The sea chart's in-game phase: once the player holds the hard chart's first area,
		// the sea chart (opened as the home port's map button opens it) starts the hard mode's
		// tutorial, and the server hears of it.
		[Fact]
		public void TheSeaChartPlaysItsIngameTutorialOnceTheHardChartIsOpen()
		{
			try
			{
				var player = TestBoot.IntoHomePort();
				FramesUntil(() => player.IngameTutorial == Bit(TutorialIngameDef.SIM_Landmark) && !TutorialManager.IsTutorial);
				// The test's own call on the stand-in server: the hard chart's first area is open.
				player.Home.Areas.Add(DataTableManager.GetData<MapSeries>(6).GetIds()[0]);
				Host.Reset();
				TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
				Assert.False(TutorialManager.IsTutorial);
				SimMain.ChangeSceneFromSim("map", SceneManager.Type.Object, true, true, true, true, true, true);
				TestBoot.RunUntil(seen => seen.Contains("map") && player.IngameTutorial == (Bit(TutorialIngameDef.SIM_Landmark) | Bit(TutorialIngameDef.MAP_Hard)) && !TutorialManager.IsTutorial, 3000);
				Assert.Equal(Bit(TutorialIngameDef.SIM_Landmark) | Bit(TutorialIngameDef.MAP_Hard), player.IngameTutorial);
			}
			finally
			{
				SystemInfo.StandInDevice = null;
			}
		}

		// The resource ship's phase: once the sea chart's phase for it is done and the player
		// holds a gold resource ship, the home port's ring marks the build button, then the gold
		// ship in the build menu, then the fleet bar's upgrade button, whose tap opens the ship's
		// upgrade window; the server hears of the phase, and the window's upgrade raises the ship.
		[Fact]
		public void TheHomePortWalksTheResourceShipTutorialFromTheBuildButtonToTheUpgrade()
		{
			try
			{
				var player = TestBoot.IntoHomePort();
				long done = Bit(TutorialIngameDef.SIM_Landmark);
				FramesUntil(() => player.IngameTutorial == done && !TutorialManager.IsTutorial);
				// The test's own calls on the stand-in server: the sea chart's resource ship phase is
				// done, and the player holds a gold resource ship, not yet built.
				done |= Bit(TutorialIngameDef.MAP_ResourceShip);
				player.IngameTutorial = done;
				var gold = new Dictionary<string, object> { ["key"] = 9201L, ["ship_id"] = 6, ["level"] = 0, ["sortie_index"] = 0, ["pos_x"] = 0.0, ["pos_y"] = 0.0, ["soldiers"] = new List<object>(), ["objdata"] = new List<object>() };
				player.Ships.Add(gold);
				Host.Reset();
				TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
				SimUI ui = SimMain.GetSimMain().GetSimUI;
				FramesUntil(() => Marked() == ui.m_sim_main_ui.BuildButton && !Field<TweenPosition>(ui.m_sim_main_ui, "m_build_tween").enabled);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => Marked() != null && Marked() != ui.m_sim_main_ui.BuildButton);
				Assert.Equal(9201L, Marked().GetComponent<SelectTabItemPart>().m_tab_item_data.personal_id);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => Marked() == ui.m_fleet_set_ui.m_upgrade_button.gameObject);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => ShipUpgradeInfoWindow.Instance != null && player.IngameTutorial == (done | Bit(TutorialIngameDef.SIM_ResourceShip)) && !TutorialManager.IsTutorial);
				ShipUpgradeInfoWindow.Instance.UpgradeButton.SendMessage("OnClick");
				FramesUntil(() => (int)gold["level"] == 1 && ShipUpgradeInfoWindow.Instance == null);
				// The ship built stands on the sea, where the build placed it; after a restart the
				// second phase marks it, then the fleet bar's upgrade button, then the upgrade window's
				// button, and the ship is raised again.
				done |= Bit(TutorialIngameDef.SIM_ResourceShip);
				Assert.Equal(1, gold["placement_id"]);
				Host.Reset();
				TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
				ui = SimMain.GetSimMain().GetSimUI;
				FramesUntil(() => Marked() != null);
				Assert.Equal(9201L, Marked().GetComponent<SimShip>().m_user_ship_id);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => Marked() == ui.m_fleet_set_ui.m_upgrade_button.gameObject);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => ShipUpgradeInfoWindow.Instance != null && Marked() == ShipUpgradeInfoWindow.Instance.UpgradeButton);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => (int)gold["level"] == 2 && ShipUpgradeInfoWindow.Instance == null && player.IngameTutorial == (done | Bit(TutorialIngameDef.SIM_ResourceShip2)) && !TutorialManager.IsTutorial);
			}
			finally
			{
				SystemInfo.StandInDevice = null;
			}
		}

		// The grand arena's defence phase: once the player holds ten ships and ten captains
		// to fight with (and the phases before it are done), the ring marks the home port's PvP
		// button, then the grand arena menu's defence button, then the deck setting's auto button
		// and its start button; the defence decks are saved and the server hears of the phase.
		[Fact]
		public void TheHomePortWalksTheDefenceSettingTutorialFromThePvPButton()
		{
			try
			{
				var player = TestBoot.IntoHomePort();
				FramesUntil(() => player.IngameTutorial == Bit(TutorialIngameDef.SIM_Landmark) && !TutorialManager.IsTutorial);
				// The test's own calls on the stand-in server: every other phase is done, and the
				// player holds ten ships and ten captains.
				long done = ~Bit(TutorialIngameDef.SIM_GADefenseSetting);
				player.IngameTutorial = done;
				for (int i = 1; i < 10; i++)
				{
					player.Ships.Add(new Dictionary<string, object>(player.Ships[0]) { ["key"] = 9300L + i, ["placement_id"] = 0 });
					player.Heroes.Add(new Dictionary<string, object>(player.Heroes[0]) { ["user_hero_id"] = 9400L + i });
				}
				Host.Reset();
				TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
				FramesUntil(() => Marked() == SimMain.GetSimMain().GetSimUI.m_sim_main_ui.PvPButton);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => PvPBattleSelectWindow.Instance != null && Marked() == PvPBattleSelectWindow.Instance.GAMenu.m_defense_button.gameObject);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => GrandAreanaSettingWindow.Instance != null && Marked() == GrandAreanaSettingWindow.Instance.AutoSelectButton);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => Marked() == GrandAreanaSettingWindow.Instance.StartButton);
				Ring().circle.gameObject.SendMessage("OnClick");
				FramesUntil(() => TestServers.Server.ArenaOf(player).GADecks.ContainsKey(GameDef.DECK_TYPE_GA_DEFENCE) && player.IngameTutorial == -1L && !TutorialManager.IsTutorial);
			}
			finally
			{
				SystemInfo.StandInDevice = null;
			}
		}

		// The guild chain sortie's phase: from the event map's guild chain quest, its start
		// button opens the sortie on the chain's first round; the phase scrolls to the second
		// fleet, rings the enemy wave button and lets it go, and the server hears of the phase.
		[Fact]
		public void TheGuildChainSortiePlaysItsIngameTutorialFromTheEventMapsStartButton()
		{
			var p = TestBoot.IntoHomePort();
			FramesUntil(() => p.IngameTutorial == Bit(TutorialIngameDef.SIM_Landmark) && !TutorialManager.IsTutorial);
			Assert.True(Run(GameGuildCreateRequest.Create(p.UserId, (long)p.Heroes[0]["user_hero_id"], (long)p.Ships[0]["key"], "Chainlink", p.UserId, 1, 1, 1, 1, "hi")).success);
			int guildId = TestServers.Server.GuildOf(p).Id;
			// Each step's fault (a part the prefab lacks) is logged, as Unity does, and the phase goes on.
			var faults = new List<string>();
			Application.LogCallback log = (text, trace, type) => { if (type == LogType.Exception) faults.Add(text + trace); };
			try
			{
				Assert.True(Run(GameGuildChainEndQuestBattleRequest.Create(5, guildId, 1, 1, "", "", "", 60, "", "", "")).success);
				// The test's own calls: the event area is open, the guild chain quest 5 accepted, the
				// guild chain's campaign running, every other in-game phase done.
				long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				p.Campaigns.Add(new Dictionary<string, object> { ["campaign_id"] = 701, ["type"] = (int)CampaignTypeDef.GUILD_CHAIN, ["start"] = now - 3600000, ["end"] = now + 3600000 });
				p.Home.Areas.Add(100);
				p.AcceptedQuests.Add(5);
				long done = ~Bit(TutorialIngameDef.GUILD_CHAIN_Sortie);
				p.IngameTutorial = done;
				Host.Reset();
				TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted(), 12000);
				MapMain map = Part05HomeTests.IntoEventArea("event_map");
				Part05HomeTests.TapHub(map.m_map_func, 100, 1);
				Frames(30);
				Application.logMessageReceived += log;
				Tap(UnityEngine.Object.FindObjectsOfType<QuestCell>().Single().m_button_start.transform);
				FramesUntil(() => SortieSelectWindow.Instance != null && TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.GUILD_CHAIN_Sortie));
				FramesUntil(() => p.IngameTutorial == -1L && !TutorialManager.IsTutorial);
				Assert.Equal(1, Field<int>(SortieSelectWindow.Instance, "m_current_sortie"));
				Assert.Empty(faults);
				Assert.Empty(UnityEngine.Object.FindObjectsOfType<FocusCircle>().Where(c => c.gameObject.activeInHierarchy));
			}
			finally
			{
				Application.logMessageReceived -= log;
				TestServers.Server.EndGuildChainTerm();
				p.Campaigns.Clear();
				SystemInfo.StandInDevice = null;
			}
		}
	}
}
