using System.Collections.Generic;
using System.Reflection;
using net.caldeZa.sellaLin;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// The program's start as the example host plays it: SceneManager driven by Host frames against
	/// the stand-in servers, tapping what a player taps on the way.
	/// </summary>
	public static class TestBoot
	{
		// Runs Host frames until done says so (a frame a millisecond at least: the requests' replies come
		// in real time, which a loaded machine stretches, so frames go on past the budget for up to 30 s).
		public static void FramesUntil(System.Func<bool> done, int frames = 3000)
		{
			var clock = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 0; (i < frames || clock.ElapsedMilliseconds < 30000) && !done(); i++) {
				Host.Frame();
				System.Threading.Thread.Sleep(1);
			}
			Assert.True(done(), "not reached in " + frames + " frames");
		}

		// Runs frames until done says so (the boot scene is made first when there is none); gives the scenes seen.
		public static List<string> RunUntil(System.Func<List<string>, bool> done, int frames = 6000)
		{
			_ = TestServers.Server;
			Assembly game = typeof(SceneManager).Assembly;
			if (Object.FindObjectsOfType<SceneManager>().Length == 0) {
				NewProcess();
			}
			var seen = new List<string>();
			var tapped = new HashSet<Component>();
			// Past the frame budget, frames go on slowly for a while: the servers answer in wall time,
			// which a loaded machine stretches.
			var clock = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 0; !done(seen) && (i < frames || clock.ElapsedMilliseconds < 30000); i++) {
				if (i >= frames) {
					System.Threading.Thread.Sleep(1);
				}
				Host.Frame();
				string name = SceneManager.CurrentScene?.name;
				if (name != null && (seen.Count == 0 || seen[seen.Count - 1] != name)) {
					seen.Add(name);
				}
				Program.TapAll(game, tapped);
			}
			return seen;
		}

		// The boot scene made as a new process makes it: the tutorial, a scene change, a download, a
		// battle under way, the file list and the master tables read before (kept in statics) are gone.
		public static void NewProcess()
		{
			foreach (var (name, value) in new (string, object)[] { ("isTutorial", false), ("isIntroDone", true), ("s_reqNextPhase", TutorialIntroDef.None), ("s_waitPhase", TutorialIntroDef.None) }) {
				typeof(TutorialManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
			}
			typeof(SceneManager).GetField("m_NextScene", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			// The login scene's state: a reply handed on after the scene had gone, and a reboot's flags.
			foreach (var (name, value) in new (string, object)[] { ("m_action", null), ("localAccount", false), ("switchAccount", false), ("createNewID", false), ("openLoadView", true) }) {
				typeof(gossoGameLoginMain).GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
			}
			AssetBundleManager.Complete();
			GameWork.s_btl_start_data = null;
			// The quest last chosen on the chart (a sortie left open keeps it).
			QuestUtil.ClearLastQuest();
			// The leagues read from the battle select's menu.
			UserDataManager.SetUserLeagueData(null, null);
			// The special login bonuses the boot's event login bonus got, which the home port's calendar button shows first.
			SimMainUI.m_login_bonus_data_list = null;
			// The shop that the scout scene opens (a point shop's, when the last one stopped in it).
			ScoutMain.s_shoptype = ScoutMain.ShopType.Scout;
			ABD.Clear();
			foreach (string table in new[] { "m_tables", "m_table_owner", "m_texts" }) {
				((System.Collections.IDictionary)typeof(DataTableManager).GetField(table, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
			}
			typeof(DataTableManager).GetField("m_text_loaded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			// A table load or a scene change's request under way when the last one stopped.
			typeof(DataTableManager).GetField("m_loading", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
			typeof(SceneManager).GetField("m_Connector", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new ConnectBase());
			((System.Collections.IDictionary)typeof(Localization).GetField("mDictionary", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
			// A loading cover or fade under way when the last one stopped.
			foreach (System.Type cover in new[] { typeof(Loading), typeof(Fade) }) {
				cover.GetField("m_End", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
			}
			typeof(Loading).GetField("m_Start", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			typeof(Fade).GetField("m_FadeStart", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			Assert.NotNull(Program.SetUp(typeof(SceneManager).Assembly));
		}

		// A new device logs in, its player is set past the intro on the stand-in server (the
		// test's own call), and the restart boots into the home port; gives that player.
		public static Servers.StandInServer.GamePlayer IntoHomePort()
		{
			Host.Reset();
			// A device of its own: an account saved on this machine (by an earlier run, whose servers
			// gave its id out again) is not taken.
			SystemInfo.StandInDevice = "home-" + System.Guid.NewGuid().ToString("N");
			gossoLoginTool.DeleteAccountData();
			// Frames run faster than a loaded machine answers: the budgets leave room for slow replies.
			// No request under way, so no late phase notice of this boot's intro overwrites the phase set below.
			RunUntil(seen => seen.Contains("boot") && TestServers.Server.PlayersByAccount.ContainsKey(gossoLoginTool.gossoGameAccount ?? "") && !WWW.AnyPending, 60000);
			var player = TestServers.Server.PlayersByAccount[gossoLoginTool.gossoGameAccount];
			player.IntroTutorial = 15;
			// ... and past the market's phase, which every new player gets first (its own test walks it).
			player.IngameTutorial |= 1L << (int)TutorialIngameDef.SIM_Landmark;
			// ... and has had today's login bonus, so the home port opens with no dialog on it.
			player.LoginBonusDate = System.DateTime.UtcNow.Date;
			Host.Reset();
			Assert.Contains("sim", RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone
				&& SimMain.GetSimMain().IsSceneLoadCompleted(), 60000));
			return player;
		}
	}
}
