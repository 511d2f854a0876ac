/*
 * Holds the league ranking reply: ParseResponse steps ServerResponseParseHelper's parser one
 * MoveNext at a time, which fills ranking_players, and records a thrown exception with
 * SetException instead of letting it escape.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetLeagueRanking: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetLeagueRankingResponse : ServerWebResponse
{
	public SvLeagueRankingPlayer[] ranking_players;

	public GameGetLeagueRankingResponse()
	{
		__type = "GameGetLeagueRanking";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetLeagueRankingResponse(dictionary, this); ; )
		{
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
