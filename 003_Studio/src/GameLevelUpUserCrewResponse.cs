/*
 * Reads the reply by stepping the helper coroutine for this type and passes each step on to the
 * caller.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameLevelUpUserCrew: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameLevelUpUserCrewResponse : ServerWebResponse
{

	public GameLevelUpUserCrewResponse()
	{
		__type = "GameLevelUpUserCrew";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameLevelUpUserCrewResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				// The error is recorded and the loop ends, so no exception from the helper escapes
				// this coroutine.
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
