/*
 * Holds the PvP ranking reply: ranking_id, four long fields, top_players, near_players and
 * reward_list, which ServerResponseParseHelper sets while ParseResponse steps it one MoveNext at a
 * time.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetUserPvPRanking: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetUserPvPRankingResponse : ServerWebResponse
{
	public int ranking_id;
	public long start_time;
	public long end_time;
	public long start_reward_time;
	public long end_reward_time;
	public SvRankingPlayer[] top_players;
	public SvRankingPlayer[] near_players;
	public SvRankingReward[] reward_list;

	public GameGetUserPvPRankingResponse()
	{
		__type = "GameGetUserPvPRanking";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetUserPvPRankingResponse(dictionary, this); ; )
		{
			// A throw from the parser is caught here, stored by SetException, and ends the loop,
			// so ParseResponse never throws it.
			try
			{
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
