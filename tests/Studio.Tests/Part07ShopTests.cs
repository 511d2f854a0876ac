using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>Part 07: gacha, shops, in-app purchase, lucky wheel, presents, login bonus, campaigns.</summary>
	[Collection("Host")]
	public class Part07ShopTests
	{
		public Part07ShopTests()
		{
			_ = TestServers.Server;
			Host.Reset();
		}

		[Fact]
		public void LuckyWheelFreeSpinTimerCountsDownWithTheFramesAndStopsAtZero()
		{
			LuckyWheelFreeTimeCounter.renewTimer = 1f;
			new GameObject("lucky_wheel").AddComponent<LuckyWheelFreeTimeCounter>();
			Host.Frame(0.25f);
			Host.Frame(0.25f);
			Assert.Equal(0.5f, LuckyWheelFreeTimeCounter.renewTimer, 3);
			for (int i = 0; i < 6; i++)
			{
				Host.Frame(0.25f);
			}
			Assert.Equal(0f, LuckyWheelFreeTimeCounter.renewTimer);
		}
	}
}
