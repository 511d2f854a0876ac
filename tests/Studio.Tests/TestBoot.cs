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
		// Runs frames until done says so (the boot scene is made first when there is none); gives the scenes seen.
		public static List<string> RunUntil(System.Func<List<string>, bool> done, int frames = 6000)
		{
			_ = TestServers.Server;
			Assembly game = typeof(SceneManager).Assembly;
			if (Object.FindObjectsOfType<SceneManager>().Length == 0) {
				Assert.NotNull(Program.SetUp(game));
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

		// A new device logs in, its player is set past the intro on the stand-in server (the
		// test's own call), and the restart boots into the home port; gives that player.
		public static Servers.StandInServer.GamePlayer IntoHomePort()
		{
			Host.Reset();
			// The device keeps its account: the game server forgets that account's player, so the login makes a new one.
			TestServers.Server.PlayersByAccount.Remove(gossoLoginTool.gossoGameAccount ?? "");
			gossoLoginTool.DeleteAccountData();
			RunUntil(seen => seen.Contains("boot") && TestServers.Server.PlayersByAccount.ContainsKey(gossoLoginTool.gossoGameAccount ?? ""));
			var player = TestServers.Server.PlayersByAccount[gossoLoginTool.gossoGameAccount];
			player.IntroTutorial = 15;
			Host.Reset();
			Assert.Contains("sim", RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone
				&& SimMain.GetSimMain().IsSceneLoadCompleted(), 12000));
			return player;
		}
	}
}
