/*
 * Receives the reply to the DbgDbgCpShopExec call. It adds no fields, so ParseResponse only drives
 * the parse helper and keeps any exception the helper throws via SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DbgDbgCpShopExecResponse : ServerWebResponse
{
	public DbgDbgCpShopExecResponse()
	{
		__type			= "DbgDbgCpShopExec";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var e = ServerResponseParseHelper.ParseClass_DbgDbgCpShopExecResponse(dictionary,this);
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
