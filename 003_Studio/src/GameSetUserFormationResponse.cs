/*
 * Parses the game/SetUserFormation.do reply into this ServerWebResponse subclass, which has no
 * fields of its own. The manual MoveNext loop exists because C# permits no yield return inside a
 * try that has a catch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class GameSetUserFormationResponse : ServerWebResponse
{
    // Constructor
    public GameSetUserFormationResponse()
    {
		__type = "GameSetUserFormation";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameSetUserFormationResponse (dictionary, this);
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
