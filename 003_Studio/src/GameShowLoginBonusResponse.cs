/*
 * Carries the game/ShowLoginBonus.do reply, with received_bonus and bonus_calendar filled by the
 * parse helper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class GameShowLoginBonusResponse : ServerWebResponse
{
	public SvLoginBonus received_bonus;
	public SvLoginBonus[] bonus_calendar;

    // Constructor
    public GameShowLoginBonusResponse()
    {
		// received_bonus starts as a non-null object while bonus_calendar stays null unless
		// parsing assigns it, so readers must null-check the calendar.
		received_bonus = new SvLoginBonus();
		bonus_calendar = null;

		__type = "GameShowLoginBonus";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameShowLoginBonusResponse (dictionary, this);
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
