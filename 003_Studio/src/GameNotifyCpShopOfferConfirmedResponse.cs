/*
 * Receives the reply to the offer-confirmation notice. It declares no fields, so ParseResponse
 * only runs the parse helper and stores any exception the helper throws through SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameNotifyCpShopOfferConfirmedResponse : ServerWebResponse
{
	public GameNotifyCpShopOfferConfirmedResponse()
	{
		__type			= "GameNotifyCpShopOfferConfirmed";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var e = ServerResponseParseHelper.ParseClass_GameNotifyCpShopOfferConfirmedResponse(dictionary,this);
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
			yield return e;
		}
	}
}
