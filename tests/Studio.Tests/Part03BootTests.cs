using System.Collections.Generic;
using System.Reflection;
using net.caldeZa.sellaLin;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// Part 03, jobs 1 and 2: the start as the example host plays it, SceneManager driven by
	/// Host frames against the stand-in servers.
	/// </summary>
	public class Part03BootTests
	{
		public Part03BootTests()
		{
			_ = TestServers.Server;
		}

		// Runs frames, tapping what a player taps, until done says so; gives the scenes seen.
		static List<string> RunUntil(System.Func<List<string>, bool> done, int frames = 6000)
		{
			Assembly game = typeof(SceneManager).Assembly;
			Assert.NotNull(Program.SetUp(game));
			var seen = new List<string>();
			var tapped = new HashSet<Component>();
			for (int i = 0; i < frames && !done(seen); i++) {
				Host.Frame();
				string name = SceneManager.CurrentScene?.name;
				if (name != null && (seen.Count == 0 || seen[seen.Count - 1] != name)) {
					seen.Add(name);
				}
				Program.TapAll(game, tapped);
			}
			return seen;
		}

		// Job 1: no saved account: the login scene registers or logs in the device, the account is
		// saved, then boot; job 2: a restart with that account goes straight to boot and writes
		// the login log.
		[Fact]
		public void FirstStartLogsInAndSavesTheAccountThenARestartGoesStraightToBoot()
		{
			Host.Reset();
			gossoLoginTool.DeleteAccountData();
			List<string> first = RunUntil(seen => seen.Contains("boot"));
			Assert.Equal(new[] { "gosso_Login", "boot" }, first);
			string account = gossoLoginTool.gossoGameAccount;
			Assert.False(string.IsNullOrEmpty(account));

			int logs = TestServers.Server.LoginLogs.Count;
			Host.Reset();
			Assert.Equal(account, gossoLoginTool.gossoGameAccount);
			List<string> second = RunUntil(seen => TestServers.Server.LoginLogs.Count > logs);
			Assert.Equal("boot", second[0]);
			Assert.DoesNotContain("gosso_Login", second);
			Assert.Contains(TestServers.Server.LoginLogs.GetRange(logs, TestServers.Server.LoginLogs.Count - logs), l => l["game_account"] == account);
		}
	

		// Job 3: a player past the intro tutorial boots through the download check and the game
		// login into the home port.
		[Fact]
		public void BootOfAPlayerPastTheIntroGoesOnToTheHomePort()
		{
			Host.Reset();
			gossoLoginTool.DeleteAccountData();
			RunUntil(seen => seen.Contains("boot"));
			string account = gossoLoginTool.gossoGameAccount;
			// The test's own call on the stand-in server's state: this player has ended the intro.
			TestServers.Server.PlayersByAccount[account].IntroTutorial = 15;

			Host.Reset();
			List<string> scenes = RunUntil(seen => seen.Contains("sim"), 12000);
			Assert.Equal("boot", scenes[0]);
			Assert.Contains("sim", scenes);
			Assert.True(SimMain.GetSimMain() != null);
		}
	}
}
