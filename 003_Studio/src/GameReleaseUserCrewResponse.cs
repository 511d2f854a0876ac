/*
 * Gives the GameReleaseUserCrew reply its own type with no fields beyond the base, parsed through
 * ServerResponseParseHelper.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameReleaseUserCrew: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameReleaseUserCrewResponse : ServerWebResponse
{

	public GameReleaseUserCrewResponse()
	{
		__type = "GameReleaseUserCrew";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext runs in the try, since C# allows no yield return there. An exception goes
		// to SetException and ends the loop.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameReleaseUserCrewResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
