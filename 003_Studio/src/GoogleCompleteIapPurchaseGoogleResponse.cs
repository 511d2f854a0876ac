/*
 * Holds the reply to the Google completion call. cp, cp_destination and stat start at 0 and msg
 * starts empty until ServerResponseParseHelper fills them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoogleCompleteIapPurchaseGoogleResponse : ServerWebResponse
{
	public int					cp;
	public int					cp_destination;
	public string					msg;
	public int					stat;
	public GoogleCompleteIapPurchaseGoogleResponse()
	{
		cp			= 0;
		cp_destination	= 0;
		msg			= String.Empty;
		stat			= 0;
		__type			= "GoogleCompleteIapPurchaseGoogle";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var e = ServerResponseParseHelper.ParseClass_GoogleCompleteIapPurchaseGoogleResponse(dictionary,this);
		while(true)
		{
			// The MoveNext call is wrapped in a try because yield return cannot appear inside a
			// try that has a catch. An exception is stored with SetException and parsing ends.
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
