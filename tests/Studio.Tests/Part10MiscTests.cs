using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>Part 10: tutorial, options, account transfer, SNS login, web views, debug menus.</summary>
	public class Part10MiscTests
	{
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
	}
}
