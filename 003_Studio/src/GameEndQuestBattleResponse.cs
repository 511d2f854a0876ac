/*
 * Holds the reply to a quest battle end: result and levelup start as empty objects rather than
 * null until the parse helper fills them. ParseResponse ends at the helper's first exception after
 * handing it to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameEndQuestBattleResponse : ServerWebResponse
{
	 public SvQuestResultData result;
	 public SvLevelupData levelup;

	public GameEndQuestBattleResponse()
	{
		result = new SvQuestResultData();
		levelup = new SvLevelupData();
		
		this.__type = "GameEndQuestBattle";
	}

	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator it = ServerResponseParseHelper.ParseClass_GameEndQuestBattleResponse(dictionary, this);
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
