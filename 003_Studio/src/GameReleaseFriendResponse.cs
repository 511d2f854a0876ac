/*
 * Gives the GameReleaseFriend reply its own type, with no fields beyond the base, parsed through
 * ServerResponseParseHelper.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameReleaseFriend: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameReleaseFriendResponse : ServerWebResponse
{

	public GameReleaseFriendResponse()
	{
		__type = "GameReleaseFriend";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// MoveNext is kept alone in the try because yield return may not stand in a try with a
		// catch. An exception goes to SetException and stops the loop.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameReleaseFriendResponse(dictionary, this); ; )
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
