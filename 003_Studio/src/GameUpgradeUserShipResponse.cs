/*
 * Carries the game/UpgradeUserShip.do reply as an array of SvShipAllData filled by the parse
 * helper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class GameUpgradeUserShipResponse : ServerWebResponse
{
	public SvShipAllData[] ships;

    // Constructor
    public GameUpgradeUserShipResponse()
    {
		// Starts as null, so readers see null rather than an empty array if parsing never assigns
		// ships.
		ships = null;

		__type = "GameUpgradeUserShip";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameUpgradeUserShipResponse (dictionary, this);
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
