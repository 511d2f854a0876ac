/*
 * Holds the reply to game/SetDefenseFormation.do. The constructor sets __type to the same tag the
 * request passes to ServerWebRequest. ParseResponse forwards the dictionary to
 * ServerResponseParseHelper and stops after SetException on failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class GameSetDefenseFormationResponse : ServerWebResponse
{
    // Constructor
    public GameSetDefenseFormationResponse()
    {
		__type = "GameSetDefenseFormation";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameSetDefenseFormationResponse (dictionary, this);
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
