/*
 * Holds the reply to an expedition battle end: result starts as an empty SvQuestResultData until
 * the parse helper fills it. ParseResponse stops after passing the helper's first exception to
 * SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameEndExpeditionBattleResponse : ServerWebResponse
{
	 public SvQuestResultData result;

	public GameEndExpeditionBattleResponse()
	{
		result = new SvQuestResultData();
		
		this.__type = "GameEndExpeditionBattle";
	}

	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator it = ServerResponseParseHelper.ParseClass_GameEndExpeditionBattleResponse(dictionary, this);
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
