/*
 * Parses a GameDenyFriendRequest reply by stepping the helper enumerator until it ends or throws.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameDenyFriendRequest: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameDenyFriendRequestResponse : ServerWebResponse
{

	public GameDenyFriendRequestResponse()
	{
		__type = "GameDenyFriendRequest";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameDenyFriendRequestResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				// After an exception the loop stops, so the caller sees the parse end normally
				// with the error held by SetException.
				break;
			}
			yield return en;
		}
	}
}
