/*
 * Holds the guild chain reward reply, which a shared parse helper fills. ParseResponse steps that
 * helper one move at a time, stores any exception through SetException and stops.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGuildChainGetRewardInfo: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGuildChainGetRewardInfoResponse : ServerWebResponse
{
	public int rank;
	public SvRankingReward reward;
	public long next_start;
	public long next_end;
	public int next_end_margin;

	public GameGuildChainGetRewardInfoResponse()
	{
		__type = "GameGuildChainGetRewardInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGuildChainGetRewardInfoResponse(dictionary, this); ; )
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
			// This yields the helper's enumerator itself, not its Current value.
			yield return en;
		}
	}
}
