using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The shop line of the item bought, as it stands after the purchase.
/// </summary>
public class GamePurchaseGuildShopItemResponse : ServerWebResponse
{
	public SvGuildShopItem result;

	public GamePurchaseGuildShopItemResponse()
	{
		this.__type = "GamePurchaseGuildShopItem";
	}

	/// <summary>
	/// Parse exceptions are stored with SetException instead of thrown.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePurchaseGuildShopItemResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (Exception ex)
			{
				this.SetException(ex);
				yield break;
			}
			yield return e;
		}
		yield break;
	}
}
