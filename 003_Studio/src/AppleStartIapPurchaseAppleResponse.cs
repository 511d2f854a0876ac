/*
 * Holds the reply that starts an Apple purchase. need_parental_confirm starts at 0 and item_id and
 * uniq_id start empty until the parse helper fills them. ParseResponse records any exception the
 * helper throws with SetException and stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppleStartIapPurchaseAppleResponse : ServerWebResponse
{
	public int					need_parental_confirm;
	public string					item_id;
	public string					uniq_id;
	public AppleStartIapPurchaseAppleResponse()
	{
		need_parental_confirm	= 0;
		item_id			= String.Empty;
		uniq_id			= String.Empty;
		__type			= "AppleStartIapPurchaseApple";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var e = ServerResponseParseHelper.ParseClass_AppleStartIapPurchaseAppleResponse(dictionary,this);
		while(true)
		{
			try
			{
				if(!e.MoveNext())
					break;
			}
			catch (Exception exception) {
				Exception ex = exception;
				this.SetException(ex);
				break;
			}
			// Each step yields the helper's enumerator object itself, not its Current value.
			yield return e;
		}
	}
}
