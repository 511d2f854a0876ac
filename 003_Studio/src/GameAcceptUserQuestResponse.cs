/*
 * Holds the reply to a quest accept, which has no data fields of its own. ParseResponse runs the
 * shared parse helper step by step and stops at its first exception, passing it to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameAcceptUserQuestResponse : ServerWebResponse
{
	public GameAcceptUserQuestResponse()
	{
		
		this.__type = "GameAcceptUserQuest";
	}

	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator it = ServerResponseParseHelper.ParseClass_GameAcceptUserQuestResponse(dictionary, this);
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
