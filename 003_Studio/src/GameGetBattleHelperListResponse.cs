/*
 * Holds the reply listing battle helpers: helper_list stays null, not empty, until the parse
 * helper sets it. ParseResponse stops at the helper's first exception after recording it through
 * SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGetBattleHelperListResponse : ServerWebResponse
{
	 public SvFriendProfileData[] helper_list;

	public GameGetBattleHelperListResponse()
	{
		helper_list = null;
		
		this.__type = "GameGetBattleHelperList";
	}

	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator it = ServerResponseParseHelper.ParseClass_GameGetBattleHelperListResponse(dictionary, this);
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
