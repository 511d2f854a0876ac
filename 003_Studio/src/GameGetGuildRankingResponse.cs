/*
 * Holds a guild ranking reply: the ranking id, its four time values, the guild lists, and the
 * my_rank and pre_my_rank entries, all filled by the helper this class steps.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetGuildRanking: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetGuildRankingResponse : ServerWebResponse
{
	/// <summary>
	/// The arrays stay null unless the helper assigns them.
	/// </summary>
	public int ranking_id;
	public long start_time;
	public long end_time;
	public long start_reward_time;
	public long end_reward_time;
	public SvRankingGuild[] top_guilds;
	public SvRankingGuild[] near_guilds;
	public SvRankingReward[] reward_guilds;
	public SvRankingGuild[] pre_top_guilds;
	public SvRankingGuild pre_my_rank;
	public SvRankingGuild my_rank;

	public GameGetGuildRankingResponse()
	{
		__type = "GameGetGuildRanking";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetGuildRankingResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				// An exception ends the loop and is kept by SetException.
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
