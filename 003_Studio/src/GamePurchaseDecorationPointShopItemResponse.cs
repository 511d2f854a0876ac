/*
 * Reads the GamePurchaseDecorationPointShopItem reply by driving ServerResponseParseHelper's
 * enumerator step by step.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GamePurchaseDecorationPointShopItem: the fields that ServerResponseParseHelper reads into it.</summary>
public class GamePurchaseDecorationPointShopItemResponse : ServerWebResponse
{

	public GamePurchaseDecorationPointShopItemResponse()
	{
		__type = "GamePurchaseDecorationPointShopItem";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GamePurchaseDecorationPointShopItemResponse(dictionary, this); ; )
		{
			try
			{
				// MoveNext is wrapped on its own because a yield return cannot sit in a try with a
				// catch; an exception is stored via SetException and stops the parse.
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
