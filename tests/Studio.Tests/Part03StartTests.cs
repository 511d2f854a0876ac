using System.Collections.Generic;
using net.caldeZa.sellaLin;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// The program's start: the saved settings, the intro's sea chart.
	/// </summary>
	public class Part03StartTests
	{
		public Part03StartTests()
		{
			_ = TestServers.Server;
		}

		// The saved context and the settings are read back after a restart.
		[Fact]
		public void SavedContextAndSettingsSurviveARestart()
		{
			SaveContext.loginAccount = "p03-account";
			SaveContext.language = 0;
			OptionContext.volumeBGM = 33;
			OptionContext.enableSE = false;
			Host.Reset();
			Assert.Equal("p03-account", SaveContext.loginAccount);
			Assert.Equal(0, SaveContext.language);
			Assert.Equal(33, OptionContext.volumeBGM);
			Assert.False(OptionContext.enableSE);
		}

		// A new player's intro shows its sea chart in both map phases: the sample user data
		// opens the first area, so the chart sets its camera on a hub and bounds its scroll. Its two
		// battles start from the sample fleet and the sample start reply, and are fought to their
		// end without a fault in the battle scene.
		[Fact]
		public void TheIntrosMapPhasesSetUpTheirSeaChartAndItsBattlesAreFoughtToTheirEnd()
		{
			Host.Reset();
			gossoLoginTool.DeleteAccountData();
			TestBoot.RunUntil(seen => TestServers.Server.PlayersByAccount.ContainsKey(gossoLoginTool.gossoGameAccount) && !WWW.AnyPending);
			// The test's own call on the stand-in server: this device's player has not begun the intro.
			TestServers.Server.PlayersByAccount[gossoLoginTool.gossoGameAccount].IntroTutorial = 0;
			Host.Reset();
			var errors = new List<string>();
			Application.LogCallback log = (text, trace, type) => {
				if (type == LogType.Exception && text.Contains(" Map") || (type == LogType.Exception || type == LogType.Error) && SceneManager.IsCurrentScene("battle")) errors.Add(text);
			};
			Application.logMessageReceived += log;
			try {
				TestBoot.RunUntil(seen => seen.Contains("sim"), 12000);
			} finally {
				Application.logMessageReceived -= log;
			}
			Assert.Empty(errors);
			Assert.True(BtlMain.GetBtlMain().m_game_param.IsWin());
		}
	}
}
