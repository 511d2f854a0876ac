/*
 * Holds the PvP reward reply: rank, reward, next_start, next_end and next_end_margin are set by
 * ServerResponseParseHelper as ParseResponse steps it, and any exception goes to SetException.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetPvPRewardInfo: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetPvPRewardInfoResponse : ServerWebResponse
{
	public int rank;
	public SvRankingReward reward;
	public long next_start;
	public long next_end;
	public int next_end_margin;

	public GameGetPvPRewardInfoResponse()
	{
		__type = "GameGetPvPRewardInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetPvPRewardInfoResponse(dictionary, this); ; )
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
