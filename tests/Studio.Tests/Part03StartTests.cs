using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// Part 03, the program's start: the saved settings.
	/// </summary>
	public class Part03StartTests
	{
		public Part03StartTests()
		{
			_ = TestServers.Server;
		}

		// Job 4: the saved context and the settings are read back after a restart.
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
	}
}
