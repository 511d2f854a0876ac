/*
 * Holds the product list reply. product_list starts null and monthly_card_deadline starts at 0
 * until the parse helper fills them, and ParseResponse records any helper exception through
 * SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IapCpProductListResponse : ServerWebResponse
{
	/// <summary>
	/// Starts null rather than empty, so reading it before parsing needs a null check.
	/// </summary>
	public SvProductID[]		product_list;
	public long			monthly_card_deadline;
	public IapCpProductListResponse()
	{
		product_list		= null;
		monthly_card_deadline	= 0;
		__type			= "IapCpProductList";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var e = ServerResponseParseHelper.ParseClass_IapCpProductListResponse(dictionary,this);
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
