/*
 * Holds the league ranking reward reply, filled into reward_list by ServerResponseParseHelper.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetLeagueRankingReward: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetLeagueRankingRewardResponse : ServerWebResponse
{
	public SvLeagueRankingReward[] reward_list;

	public GameGetLeagueRankingRewardResponse()
	{
		__type = "GameGetLeagueRankingReward";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetLeagueRankingRewardResponse(dictionary, this); ; )
		{
			// MoveNext has its own try since C# allows no yield return inside a try with a catch;
			// a throw goes to SetException and ends parsing.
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
