/*
 * Holds the reply to the purchase-completion call: res_val, cp, cp_destination, msg and stat.
 * ParseResponse fills it by stepping ServerResponseParseHelper's parser and passes any parser
 * exception to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// [重要] End GopayCompleteGoPayPurchase
/// </summary>
public class GopayCompleteGoPayPurchaseResponse : ServerWebResponse
{
	public int res_val;
	public int cp;
	public int cp_destination;
	public string msg;
	public int stat;

	public GopayCompleteGoPayPurchaseResponse()
	{
		this.res_val = 0;
		this.cp = 0;
		this.cp_destination = 0;
		// msg starts as string.Empty rather than null, so string calls on it work before parsing;
		// the ints start at 0.
		this.msg = string.Empty;
		this.stat = 0;
		this.__type = "GopayCompleteGoPayPurchase";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GopayCompleteGoPayPurchaseResponse(dictionary, this);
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
