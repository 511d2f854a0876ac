/*
 * Holds the reply to the under-age confirmation, with item_id and uniq_id empty until
 * ServerResponseParseHelper fills them. ParseResponse keeps any exception the helper throws
 * through SetException and stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IapConfirmIapUnderAgeResponse : ServerWebResponse
{
	public string					item_id;
	public string					uniq_id;
	public IapConfirmIapUnderAgeResponse()
	{
		item_id			= String.Empty;
		uniq_id			= String.Empty;
		__type			= "IapConfirmIapUnderAge";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var e = ServerResponseParseHelper.ParseClass_IapConfirmIapUnderAgeResponse(dictionary,this);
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
