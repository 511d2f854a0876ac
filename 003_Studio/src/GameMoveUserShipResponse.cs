/*
 * Receives the game/MoveUserShip.do reply. ParseResponse yields once per helper step, handing back
 * the helper's enumerator object rather than its Current, and ends early after passing any
 * exception to SetException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class GameMoveUserShipResponse : ServerWebResponse
{
    // Constructor
    public GameMoveUserShipResponse()
    {
		__type = "GameMoveUserShip";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameMoveUserShipResponse (dictionary, this);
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
