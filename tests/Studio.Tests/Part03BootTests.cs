using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using net.caldeZa.sellaLin;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// The start as the example host plays it, SceneManager driven by
	/// Host frames against the stand-in servers.
	/// </summary>
	public class Part03BootTests
	{
		public Part03BootTests()
		{
			_ = TestServers.Server;
		}

		// No saved account: the login scene registers or logs in the device, the account is
		// saved, then boot; a restart with that account goes straight to boot and writes
		// the login log.
		[Fact]
		public void FirstStartLogsInAndSavesTheAccountThenARestartGoesStraightToBoot()
		{
			Host.Reset();
			gossoLoginTool.DeleteAccountData();
			List<string> first = TestBoot.RunUntil(seen => seen.Contains("boot"));
			Assert.Equal(new[] { "gosso_Login", "boot" }, first);
			string account = gossoLoginTool.gossoGameAccount;
			Assert.False(string.IsNullOrEmpty(account));

			int logs = TestServers.Server.LoginLogs.Count;
			Host.Reset();
			Assert.Equal(account, gossoLoginTool.gossoGameAccount);
			List<string> second = TestBoot.RunUntil(seen => TestServers.Server.LoginLogs.Count > logs);
			Assert.Equal("boot", second[0]);
			Assert.DoesNotContain("gosso_Login", second);
			Assert.Contains(TestServers.Server.LoginLogs.GetRange(logs, TestServers.Server.LoginLogs.Count - logs), l => l["game_account"] == account);
		}
	

		// A reboot in the middle of the download (a dialog's OK) reads the file list anew and
		// fetches each file still missing once: the old list's queue is not fetched beside it.
		[Fact]
		public void ARebootMidDownloadFetchesEachMissingFileOnce()
		{
			Host.Reset();
			SystemInfo.StandInDevice = "reboot-" + System.Guid.NewGuid().ToString("N");
			gossoLoginTool.DeleteAccountData();
			// Nothing downloaded yet on this machine.
			string folder = ABD.GetAssetDownloadPath();
			System.IO.File.Delete(folder + "VersionAssetBundleFiles.txt");
			if (System.IO.Directory.Exists(folder + "Assets")) System.IO.Directory.Delete(folder + "Assets", true);
			var downloads = TestServers.Server.PatchDownloads;
			int before = downloads.Count;
			TestBoot.RunUntil(seen => downloads.Count > before + 2, 60000);
			SceneManager.ReDownload();
			before = downloads.Count;
			TestBoot.RunUntil(seen => seen.Contains("gosso_Login") && seen.Contains("battle"));
			var fetched = downloads.GetRange(before, downloads.Count - before);
			Assert.NotEmpty(fetched);
			Assert.Equal(fetched.Distinct().Count(), fetched.Count);
		}

		// A reboot (a failed call's dialog OK) while the intro changes scene to its next phase
		// goes back through the login and the boot; the phase that waited for its scene starts
		// only when the resumed intro reaches it again.
		[Fact]
		public void ARebootWhileTheIntroChangesSceneGoesBackThroughTheLoginAndTheBoot()
		{
			// this device's player is at the drama before the first sea chart
			RestartAtIntroStep("intro-reboot-", (int)TutorialIntroDef.Drama_1_1b);
			TestBoot.RunUntil(seen => SceneManager.IsNextScene("map"), 12000);
			SceneManager.ReDownload();
			List<string> scenes = TestBoot.RunUntil(seen => seen.Contains("map") && TutorialManager.IsIntroTutorialPlaying(TutorialIntroDef.MAP_1) || seen.Contains("battle"), 12000);
			Assert.Equal(new[] { "boot", "gosso_Login", "boot", "map" }, scenes);
		}

		// A player past the intro tutorial boots through the download check and the game
		// login into the home port.
		[Fact]
		public void BootOfAPlayerPastTheIntroGoesOnToTheHomePort()
		{
			Host.Reset();
			gossoLoginTool.DeleteAccountData();
			TestBoot.RunUntil(seen => seen.Contains("boot") && TestServers.Server.PlayersByAccount.ContainsKey(gossoLoginTool.gossoGameAccount ?? "") && !WWW.AnyPending);
			string account = gossoLoginTool.gossoGameAccount;
			// The test's own call on the stand-in server's state: this player has ended the intro.
			TestServers.Server.PlayersByAccount[account].IntroTutorial = 15;

			Host.Reset();
			List<string> scenes = TestBoot.RunUntil(seen => seen.Contains("sim"), 12000);
			Assert.Equal("boot", scenes[0]);
			Assert.Contains("sim", scenes);
			Assert.True(SimMain.GetSimMain() != null);
			Assert.NotEmpty(BaseDataManager.GetBaseData().heroList);
		}

		// The server lost during the boot's download: the file list's retry dialog and the
		// reboot dialog of the calls that failed beside it. The reboot's OK goes back through the
		// login into the home port, and takes the retry dialog away with the download it would retry.
		[Fact]
		public void ARebootFromTheBootsDownloadLeavesNoRetryDialogBehind()
		{
			// this player has ended the intro
			RestartAtIntroStep("boot-lost-", 15);
			TestBoot.RunUntil(seen => SingletonBase<DownloadMain>.Instance != null);
			SystemDialog[] dialogs = null;
			TestServers.Server.Answering = false;
			try {
				TestBoot.RunUntil(seen => (dialogs = Object.FindObjectsOfType<SystemDialog>()).Length == 2);
			} finally {
				TestServers.Server.Answering = true;
			}
			SystemDialog reboot = System.Array.Find(dialogs, d => d.GetComponentsInChildren<UILabel>().All(l => l.text != "ERROR_BUTTON_RETRY"));
			TestBoot.FramesUntil(() => (bool)typeof(SystemDialog).GetField("m_tween_finished", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reboot));
			((UIEventListener)typeof(SystemDialog).GetField("m_btn_long", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reboot)).gameObject.SendMessage("OnClick");
			List<string> scenes = TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);
			Assert.Equal(new[] { "boot", "gosso_Login", "boot", "sim" }, scenes);
			Assert.Empty(Object.FindObjectsOfType<SystemDialog>());
		}

		// A player who ticked the download confirm's "start without asking" (the flag it saves): the
		// boot's download of contents still missing (its tag, the gvg maps: the test's own call) starts
		// without the dialog, and the files come.
		[Fact]
		public void ABootDownloadStartsWithoutAskingOnceThePlayerHasSaidSo()
		{
			TestBoot.IntoHomePort();
			string folder = ABD.GetAssetDownloadPath();
			System.IO.File.Delete(folder + "VersionAssetBundleFiles.txt");
			if (System.IO.Directory.Exists(folder + "Assets")) System.IO.Directory.Delete(folder + "Assets", true);
			Host.Reset();
			PlayerPrefs.SetInt("DOWNLOAD_CONFIRM_NO_MORE", 1);
			int before = TestServers.Server.PatchDownloads.Count;
			TestBoot.RunUntil(seen => SingletonBase<DownloadMain>.Instance != null);
			SingletonBase<DownloadMain>.Instance.download_tag = new[] { "gvg" };
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);
			Assert.Contains("Assets/Download/Prefabs/Models/GvG/gvg_map_a.prefab.unity3d", TestServers.Server.PatchDownloads.Skip(before));
		}

		// A scene change asked for by its parameters (the home port's again), whose user data call the
		// server doesn't answer for a while: the scene manager is not done in its wait step until that
		// call has ended.
		[Fact]
		public void ASceneChangeIsDoneOnlyOnceItsUserDataCallHasEnded()
		{
			TestBoot.IntoHomePort();
			TestServers.Server.Answering = false;
			try {
				SimMain left = SimMain.GetSimMain();
				SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.sim));
				TestBoot.FramesUntil(() => SimMain.GetSimMain() != left && SceneManager.NextScene == null);
				Host.Frame();
				Assert.True(SceneManager.IsConnecting);
				Assert.False(SceneManager.IsDone);
			} finally {
				TestServers.Server.Answering = true;
			}
			TestBoot.FramesUntil(() => SceneManager.IsDone);
			Assert.False(SceneManager.IsConnecting);
		}

		// The login chooses the language (English) and the boot reads the localized text
		// from the table that the download brings; the game's text comes from it in that language.
		[Fact]
		public void BootReadsTheLocalizedTextOfTheChosenLanguage()
		{
			TestBoot.IntoHomePort();
			Assert.Equal("EN", Localization.language);
			Assert.Equal("Options", Localization.Get("SIM_UI_OPTION"));
		}

		// A login drama that the server holds for the player plays on the home port to its
		// last line, and the queue of the home port's dialogs goes on.
		[Fact]
		public void ALoginDramaPlaysToItsEndOnTheHomePortAndTheQueueGoesOn()
		{
			var player = TestBoot.IntoHomePort();
			// The test's own call on the stand-in server's state: a drama waits for this player's next login.
			player.LoginDrama = "login_drama";
			Host.Reset();
			var dramas = new List<string>();
			Application.LogCallback log = (text, trace, type) => { if (text.StartsWith("[Drama] ")) dramas.Add(text); };
			Application.logMessageReceived += log;
			try {
				TestBoot.RunUntil(seen => SimMain.GetSimMain() != null && SimMain.GetSimMain().IsSceneLoadCompleted() && dramas.Count > 0
					&& !SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive, 12000);
			} finally {
				Application.logMessageReceived -= log;
			}
			Assert.False(SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive);
			Assert.Equal(new[] { "[Drama] Welcome back to port, captain." }, dramas);
			Assert.Null(player.LoginDrama);
		}

		// ... and one gone when the home port asks for it (seen meanwhile: the test's own call once the home port's
		// player data holds the flag): the server names none and the queue goes on.
		[Fact]
		public void ALoginDramaGoneWhenTheHomePortAsksLetsTheQueueGoOn()
		{
			var player = TestBoot.IntoHomePort();
			player.LoginDrama = "login_drama";
			Host.Reset();
			TestBoot.RunUntil(seen => seen.Contains("sim") && !SceneManager.IsConnecting && UserDataManager.HasLoginDrama, 12000);
			player.LoginDrama = null;
			TestBoot.RunUntil(seen => SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive, 3000);
			TestBoot.RunUntil(seen => !SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive, 600);
			Assert.False(SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive);
		}

		// A launch link that the native side stored (the test's own call on the AtomHandler
		// stand-in) is claimed from the start once the home port plays: the reward dialog shows, the
		// server gives its present and the link is erased. The app resumed with the same link claims it
		// again: refused as a reward given twice, the refusal is shown and the link erased, as the
		// client handles that code.
		[Fact]
		public void ALaunchLinkIsClaimedFromTheStartOnceAndTheSameLinkAgainIsRefused()
		{
			string link = "atom://reward?id=" + System.Guid.NewGuid().ToString("N");
			AtomHandler.StandInLink = link;
			var player = TestBoot.IntoHomePort();
			string key = SingletonBase<AtomManager>.Instance.PrefsKeyCustomScheme;
			System.Func<DialogBase[]> rewardDialogs = () => System.Array.FindAll(Object.FindObjectsOfType<DialogBase>(), d => d.m_text.text == Localization.Get("ATOM_REWARD_CONTEXT"));
			TestBoot.FramesUntil(() => rewardDialogs().Length == 1 && !SharedPrefs.HasKey(key));
			Assert.Single(player.Presents, x => x.Title == "launch link reward");

			AtomHandler.StandInLink = link;
			SingletonBase<AtomManager>.Instance.gameObject.SendMessage("OnApplicationPause", false);
			TestBoot.FramesUntil(() => Object.FindObjectsOfType<SystemDialog>().Any(d => d.GetComponentsInChildren<UILabel>().Any(l => l.text.StartsWith("the link's reward was given already"))));
			Assert.False(SharedPrefs.HasKey(key));
			Assert.Single(rewardDialogs());
			Assert.Single(player.Presents, x => x.Title == "launch link reward");
		}

		// A new device's player, made on the stand-in server through the start, set at an intro step
		// (the test's own call on the stand-in server's state), and the program started again.
		static void RestartAtIntroStep(string device, int step)
		{
			Host.Reset();
			SystemInfo.StandInDevice = device + System.Guid.NewGuid().ToString("N");
			gossoLoginTool.DeleteAccountData();
			TestBoot.RunUntil(seen => TestServers.Server.PlayersByAccount.ContainsKey(gossoLoginTool.gossoGameAccount ?? "") && !WWW.AnyPending, 60000);
			TestServers.Server.PlayersByAccount[gossoLoginTool.gossoGameAccount].IntroTutorial = step;
			Host.Reset();
		}
	}
}
