/*
 * GameUseItem reply with no fields. ParseResponse drives the helper enumerator, and a throw from
 * MoveNext is recorded through SetException and ends the loop.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameUseItem: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameUseItemResponse : ServerWebResponse
{

	public GameUseItemResponse()
	{
		// The same name the request gives ServerWebRequest.
		__type = "GameUseItem";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameUseItemResponse(dictionary, this); ; )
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
