/*
 * Holds the reply to readying a PvP battle: opponent_data, points and leader start as empty
 * objects and next_ready_req_gold at 0 until the parse helper fills them in. ParseResponse steps
 * that helper and stops at its first exception, passing it to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
public class GameReadyPvPBattleResponse : ServerWebResponse
{
	 public SvPvPBattleData opponent_data;
	 public SvPvPPointData points;
	 public SvPvPLeaderData leader;
	 public int	next_ready_req_gold;

	public GameReadyPvPBattleResponse()
	{
		opponent_data = new SvPvPBattleData();
		points = new SvPvPPointData();
		leader = new SvPvPLeaderData();
		next_ready_req_gold = 0;
		
		this.__type = "GameReadyPvPBattle";
	}

	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator it = ServerResponseParseHelper.ParseClass_GameReadyPvPBattleResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!it.MoveNext())
					break;
			}
			catch (Exception ex)
			{
				SetException(ex);
				break;	
			}
			yield return it;
		}
	}
}
