/*
 * Holds the PvP log reply in two arrays, logs_attack and logs_defence, both filled by
 * ServerResponseParseHelper as ParseResponse steps its parser; a thrown exception goes to
 * SetException and stops the steps.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetPvPLog: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetPvPLogResponse : ServerWebResponse
{
	public SvPvPBattleAttackLog[] logs_attack;
	public SvPvPBattleDefenceLog[] logs_defence;

	public GameGetPvPLogResponse()
	{
		__type = "GameGetPvPLog";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetPvPLogResponse(dictionary, this); ; )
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
