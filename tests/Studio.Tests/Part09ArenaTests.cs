using System.Linq;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// Part 09, league, ranking, PvP, grand arena, chat, friends, achievements, as far as it builds:
	/// the ranking window's PvP line-up cache and the chat window's profile cache.
	/// </summary>
	public class Part09ArenaTests
	{
		static SvRankingPlayer[] Players(int count)
		{
			return Enumerable.Range(1, count).Select(id => new SvRankingPlayer { user_id = id }).ToArray();
		}

		// Ranking: line-ups are asked for one run of the ranking at a time, and not again once cached.
		[Fact]
		public void RankingLineUpsAreAskedForByRunAndNotAgainOnceCached()
		{
			var cache = new RankingWindow.PvPPartyCache(2, 10);
			cache.CreateBlock(0, Players(25));
			Assert.Equal(Enumerable.Range(11, 10), cache.GetUserID(0, 13));
			Assert.Equal(new[] { 21, 22, 23, 24, 25 }, cache.GetUserID(0, 24));

			var first = new SvPvPParty { user_id = 12 };
			cache.AddCache(new[] { first, new SvPvPParty { user_id = 12 }, new SvPvPParty { user_id = 15 } });
			Assert.Equal(new[] { 11, 13, 14, 16, 17, 18, 19, 20 }, cache.GetUserID(0, 10));
			Assert.Same(first, cache.GetPvPParty(12));

			cache.ClearCache();
			Assert.Equal(10, cache.GetUserID(0, 10).Length);
		}

		[Fact]
		public void RankingRunOfAnExactMultipleIsFull()
		{
			var cache = new RankingWindow.PvPPartyCache(1, 10);
			cache.CreateBlock(0, Players(20));
			Assert.Equal(Enumerable.Range(11, 10), cache.GetUserID(0, 19));
		}

		// Chat: the friend profiles seen from the chat are kept up to the limit; the oldest entry goes first.
		[Fact]
		public void ChatProfileCacheDropsTheOldestEntryWhenFull()
		{
			var cache = new ChatUserCasheHolder(2);
			cache.Add(1, new SvFriendProfileData { user_id = 1 });
			cache.Add(2, new SvFriendProfileData { user_id = 2 });
			Assert.Equal(1, cache.GetSvFriendProfileData(1).user_id);
			cache.Add(3, new SvFriendProfileData { user_id = 3 });
			Assert.False(cache.Has(1));
			Assert.True(cache.Has(2));
			Assert.True(cache.Has(3));

			cache.ClearAll();
			Assert.False(cache.Has(3));
		}
	}
}
