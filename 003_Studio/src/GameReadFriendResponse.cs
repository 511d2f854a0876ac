/*
 * Reads the GameReadFriend reply by stepping ServerResponseParseHelper's enumerator, yielding
 * after each step.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameReadFriend: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameReadFriendResponse : ServerWebResponse
{

	public GameReadFriendResponse()
	{
		__type = "GameReadFriend";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameReadFriendResponse(dictionary, this); ; )
		{
			try
			{
				// A throwing step is stored via SetException and ends the loop.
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
