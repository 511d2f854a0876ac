/*
 * Carries the game/ShowLoginBonusSpecial.do reply as an array of SvLoginBonusSpecial filled by the
 * parse helper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class GameShowLoginBonusSpecialResponse : ServerWebResponse
{
	public SvLoginBonusSpecial[] bonus;

    // Constructor
    public GameShowLoginBonusSpecialResponse()
    {
		// Left null rather than set to an empty array, so code reading bonus must handle null if
		// parsing does not assign it.
		bonus = null;

		__type = "GameShowLoginBonusSpecial";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameShowLoginBonusSpecialResponse (dictionary, this);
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
