/*
 * Holds the reply to the purchase-start call: need_parental_confirm, item_id and uniq_id.
 * ParseResponse fills it by stepping ServerResponseParseHelper's parser and passes any exception
 * from that parser to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// [重要] End GopayStartGoPayPurchase
/// </summary>
public class GopayStartGoPayPurchaseResponse : ServerWebResponse
{
	public int need_parental_confirm;
	public string item_id;
	public string uniq_id;

	public GopayStartGoPayPurchaseResponse()
	{
		// need_parental_confirm starts at 0, and both strings start as string.Empty rather than
		// null.
		this.need_parental_confirm = 0;
		this.item_id = string.Empty;
		this.uniq_id = string.Empty;
		this.__type = "GopayStartGoPayPurchase";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GopayStartGoPayPurchaseResponse(dictionary, this);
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
