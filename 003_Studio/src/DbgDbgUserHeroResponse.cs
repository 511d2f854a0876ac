/*
 * Holds the reply to dbg/DbgUserHero.do: the constructor sets the __type tag the request also
 * uses, and ParseResponse steps ServerResponseParseHelper's parser, stopping after it hands any
 * exception to SetException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;

public class DbgDbgUserHeroResponse : ServerWebResponse
{
    // Constructor
    public DbgDbgUserHeroResponse()
    {
		__type = "DbgDbgUserHero";
    }


	public override IEnumerator ParseResponse(Dictionary<string,object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_DbgDbgUserHeroResponse (dictionary, this);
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
