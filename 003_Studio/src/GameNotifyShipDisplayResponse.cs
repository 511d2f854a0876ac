/*
 * Holds the reply to game/NotifyShipDisplay.do and declares no data fields. ParseResponse lets
 * ServerResponseParseHelper fill it step by step, catching parser exceptions so they reach
 * SetException instead of the caller's loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class GameNotifyShipDisplayResponse : ServerWebResponse
{
    // Constructor
    public GameNotifyShipDisplayResponse()
    {
		__type = "GameNotifyShipDisplay";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameNotifyShipDisplayResponse (dictionary, this);
		while(true) {
			try {
				if (enumerator.MoveNext() == false) {
					break;
				}
			} catch (Exception ex) {
				SetException (ex);
				yield break;
			}
			yield return enumerator;
		}
	}
}
