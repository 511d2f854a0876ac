/*
 * Holds the reply to a raid-key purchase: user_cp starts as an empty SvUserCP and user_items as
 * null until the parse helper fills them. ParseResponse stops at the helper's first exception
 * after handing it to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameBuyQuestRaidKeyResponse : ServerWebResponse
{
	 public SvUserCP user_cp;
	 public SvItemData[] user_items;

	public GameBuyQuestRaidKeyResponse()
	{
		user_cp = new SvUserCP();
		user_items = null;
		
		this.__type = "GameBuyQuestRaidKey";
	}

	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator it = ServerResponseParseHelper.ParseClass_GameBuyQuestRaidKeyResponse(dictionary, this);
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
