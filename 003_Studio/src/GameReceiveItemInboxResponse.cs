/*
 * Holds the reply to receiving an inbox item, which declares no fields. ParseResponse steps the
 * parse helper until it ends or throws, handing the first exception to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameReceiveItemInboxResponse : ServerWebResponse
{
	public GameReceiveItemInboxResponse()
	{
		
		this.__type = "GameReceiveItemInbox";
	}

	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator it = ServerResponseParseHelper.ParseClass_GameReceiveItemInboxResponse(dictionary, this);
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
