/*
 * Holds the two integers returned by the VIP data call. ParseResponse fills them by stepping
 * ServerResponseParseHelper's parser one MoveNext at a time, and passes any exception from that
 * parser to SetException instead of letting it escape.
 */
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// End GameGetGoVipData
/// </summary>
public class GameGetGoVipDataResponse : ServerWebResponse
{
	public int vipLevel;
	public int totalPrice;

	public GameGetGoVipDataResponse()
	{
		this.vipLevel = 0;
		this.totalPrice = 0;
		this.__type = "GameGetGoVipData";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGetGoVipDataResponse(dictionary, this);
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
