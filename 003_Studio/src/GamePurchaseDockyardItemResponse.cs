/*
 * Reads the GamePurchaseDockyardItem reply through ServerResponseParseHelper's enumerator,
 * returning control after each step.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GamePurchaseDockyardItem: the fields that ServerResponseParseHelper reads into it.</summary>
public class GamePurchaseDockyardItemResponse : ServerWebResponse
{

	public GamePurchaseDockyardItemResponse()
	{
		__type = "GamePurchaseDockyardItem";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GamePurchaseDockyardItemResponse(dictionary, this); ; )
		{
			try
			{
				// A throwing MoveNext is caught here, passed to SetException, and ends the loop.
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
