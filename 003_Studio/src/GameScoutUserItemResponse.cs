/*
 * GameScoutUserItem reply with no fields of its own. ParseResponse drives the helper's enumerator;
 * an exception is recorded with SetException and ends parsing.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameScoutUserItem: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameScoutUserItemResponse : ServerWebResponse
{

	public GameScoutUserItemResponse()
	{
		// Matches the type name that GameScoutUserItemRequest passes to ServerWebRequest.
		__type = "GameScoutUserItem";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameScoutUserItemResponse(dictionary, this); ; )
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
