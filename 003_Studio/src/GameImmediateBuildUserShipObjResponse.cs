/*
 * Receives the reply for GameImmediateBuildUserShipObj. ParseResponse drives the helper's parse
 * enumerator one MoveNext at a time inside a try, because C# allows no yield return in a try block
 * that has a catch clause.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class GameImmediateBuildUserShipObjResponse : ServerWebResponse
{
    // Constructor
    public GameImmediateBuildUserShipObjResponse()
    {
		__type = "GameImmediateBuildUserShipObj";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameImmediateBuildUserShipObjResponse (dictionary, this);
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
