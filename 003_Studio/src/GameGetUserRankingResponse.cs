/*
 * Holds the user ranking reply: the same ranking fields as the PvP ranking reply plus
 * pre_top_players and the single pre_my_rank, all set by ServerResponseParseHelper as
 * ParseResponse steps it.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetUserRanking: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetUserRankingResponse : ServerWebResponse
{
	public int ranking_id;
	public long start_time;
	public long end_time;
	public long start_reward_time;
	public long end_reward_time;
	public SvRankingPlayer[] top_players;
	public SvRankingPlayer[] near_players;
	public SvRankingReward[] reward_list;
	public SvRankingPlayer[] pre_top_players;
	public SvRankingPlayer pre_my_rank;

	public GameGetUserRankingResponse()
	{
		__type = "GameGetUserRanking";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetUserRankingResponse(dictionary, this); ; )
		{
			try
			{
				// Ends the loop when the parser is done; a throw is stored by SetException and
				// also ends it.
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
