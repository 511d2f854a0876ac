/*
 * Reads the GamePurchaseGaShopItem reply by stepping ServerResponseParseHelper's enumerator.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GamePurchaseGaShopItem: the fields that ServerResponseParseHelper reads into it.</summary>
public class GamePurchaseGaShopItemResponse : ServerWebResponse
{

	public GamePurchaseGaShopItemResponse()
	{
		__type = "GamePurchaseGaShopItem";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GamePurchaseGaShopItemResponse(dictionary, this); ; )
		{
			try
			{
				// MoveNext stands alone in the try because yield return is not allowed there; a
				// failure goes to SetException and stops parsing.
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
