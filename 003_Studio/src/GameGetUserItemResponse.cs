/*
 * Holds the user item reply in items, which ServerResponseParseHelper fills while ParseResponse
 * steps it, an exception being kept with SetException rather than escaping.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetUserItem: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetUserItemResponse : ServerWebResponse
{
	public SvItemData[] items;

	public GameGetUserItemResponse()
	{
		__type = "GameGetUserItem";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetUserItemResponse(dictionary, this); ; )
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
