/*
 * Holds the reply to the Apple completion call. Its fields start at zero or empty text until
 * ServerResponseParseHelper fills them while ParseResponse steps its enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppleCompleteIapPurchaseAppleResponse : ServerWebResponse
{
	public int					cp;
	public int					cp_destination;
	public string					msg;
	public int					stat;
	public AppleCompleteIapPurchaseAppleResponse()
	{
		cp			= 0;
		cp_destination	= 0;
		msg			= String.Empty;
		stat			= 0;
		__type			= "AppleCompleteIapPurchaseApple";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var e = ServerResponseParseHelper.ParseClass_AppleCompleteIapPurchaseAppleResponse(dictionary,this);
		while(true)
		{
			// The step sits in a try because C# forbids yield return inside a try that has a
			// catch. A thrown exception goes to SetException and ends parsing.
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
