/*
 * Receives the game/UpgradeUserShipObj.do reply and declares no data of its own. ParseResponse
 * reports any parser exception through SetException, then ends iteration instead of letting the
 * exception escape.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class GameUpgradeUserShipObjResponse : ServerWebResponse
{
    // Constructor
    public GameUpgradeUserShipObjResponse()
    {
		__type = "GameUpgradeUserShipObj";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameUpgradeUserShipObjResponse (dictionary, this);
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
