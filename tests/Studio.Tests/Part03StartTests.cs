using System;
using LitJson;
using caldeZa.DeviceInfo;
using net.caldeZa.sellaLin;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// Part 03, the program's start, as far as it builds: the account login of gossoLoginTool and
	/// the saved settings.
	/// </summary>
	public class Part03StartTests
	{
		public Part03StartTests()
		{
			_ = TestServers.Server;
		}

		// As gossoGameLoginMain.SetDeviceInfo does, on the release stage, with the test's own device id.
		static void SetDevice(string deviceId)
		{
			JsonData info = JsonMapper.ToObject(DeviceInfoManager.Instance.GetAll());
			info["deviceId"] = deviceId;
			gossoLoginTool.SetUserDeviceInfo(DraritixServerRequest.StageType.Production, deviceId, "WP", BundleInfo.GetUUID(), "EN",
				info.ToJson(), 2, info["appVersionCode"].ToString());
		}

		static JsonData Call(Action<Action<bool, ServerResponse>, bool> call)
		{
			bool success = false;
			string response = null;
			call((s, r) => { success = s; response = r.response; }, false);
			Assert.True(success);
			return JsonMapper.ToObject(response);
		}

		// Job 1: a new device is registered with the account server and then logs in to the same
		// game account; job 2: a start with that account writes the login log.
		[Fact]
		public void NewDeviceIsRegisteredLogsInAndWritesTheLoginLog()
		{
			string device = "p03-" + Guid.NewGuid().ToString("N");
			gossoLoginTool.DeleteAccountData();
			SetDevice(device);

			Assert.Equal((int)gossoLoginTool.gossoUserValue.No_User_Data, (int)Call(gossoLoginTool.CheckDeviceInfoAsync)["ret_value"]);
			JsonData registered = Call(gossoLoginTool.RegisterDeviceIdAsync);
			Assert.Equal(0, (int)registered["ret_value"]);
			string account = (string)registered["game_account"];
			Assert.False(string.IsNullOrEmpty(account));

			JsonData login = Call(gossoLoginTool.LoginDeviceIdAsync);
			Assert.Equal(account, (string)login["game_account"]);

			gossoLoginTool.gossoGameAccount = account;
			Host.Reset();
			Assert.Equal(account, gossoLoginTool.gossoGameAccount);
			int logs = TestServers.Server.LoginLogs.Count;
			Assert.Equal(0, (int)Call(gossoLoginTool.LoginLogAsync)["ret_value"]);
			Assert.Equal(logs + 1, TestServers.Server.LoginLogs.Count);
			Assert.Equal(account, TestServers.Server.LoginLogs[logs]["game_account"]);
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
