using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// Part 09, league, ranking, PvP, grand arena, chat, friends, achievements, as far as it builds:
	/// the ranking window's PvP line-up cache, the chat window's profile cache and the grand arena trophy.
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

		// Grand arena: the trophy starts as decoration only, then shows the round's win or loss.
		[Fact]
		public void GrandArenaTrophyShowsDecorationThenTheRoundResult()
		{
			Host.Reset();
			var go = new GameObject("trophy");
			go.SetActive(false);
			var trophy = go.AddComponent<UIGrandArenaTrophy>();
			var states = new[] { new GameObject("none"), new GameObject("win"), new GameObject("lose") };
			typeof(UIGrandArenaTrophy).GetField("m_states", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(trophy, states);
			go.SetActive(true);
			Assert.Equal(new[] { true, false, false }, states.Select(s => s.activeSelf));

			trophy.Set(1);
			Assert.True(states[1].activeSelf);
			Assert.False(states[2].activeSelf);

			trophy.Set(0, false, 0.5f);
			Assert.False(states[2].activeSelf);
			for (int i = 0; i < 4; i++)
			{
				Host.Frame(0.25f);
			}
			Assert.True(states[2].activeSelf);
		}
	}
}
