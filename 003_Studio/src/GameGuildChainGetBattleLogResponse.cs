/*
 * Holds the battle-log array returned by the call. ParseResponse fills it by driving
 * ServerResponseParseHelper's parser and passes any exception from that parser to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// [重要] End GameGuildChainGetBattleLog
/// </summary>
public class GameGuildChainGetBattleLogResponse : ServerWebResponse
{
	public SvGuildChainBattleLog[] logs_attack;

	public GameGuildChainGetBattleLogResponse()
	{
		// logs_attack starts null rather than empty and stays null unless the parser assigns it,
		// so code reading it should check for null.
		this.logs_attack = null;
		this.__type = "GameGuildChainGetBattleLog";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildChainGetBattleLogResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (Exception ex)
			{
				this.SetException(ex);
				yield break;
			}
			yield return e;
		}
		yield break;
	}
}
