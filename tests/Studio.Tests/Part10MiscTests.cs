using System;
using Facebook.Unity;
using LitJson;
using net.caldeZa.sellaLin;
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
	}
}
