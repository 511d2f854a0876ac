/*
 * Parses the reply to game/MoveUserShipObj.do into this object, which declares no fields of its
 * own and only sets the __type tag "GameMoveUserShipObj" in its constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class GameMoveUserShipObjResponse : ServerWebResponse
{
    // Constructor
    public GameMoveUserShipObjResponse()
    {
		__type = "GameMoveUserShipObj";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameMoveUserShipObjResponse (dictionary, this);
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
