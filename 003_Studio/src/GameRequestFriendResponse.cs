/*
 * Gives the GameRequestFriend reply its own type, with no fields beyond the base, parsed through
 * ServerResponseParseHelper.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameRequestFriend: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameRequestFriendResponse : ServerWebResponse
{

	public GameRequestFriendResponse()
	{
		__type = "GameRequestFriend";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// MoveNext is stepped inside the try and the yield is kept outside it, as C# requires. An
		// exception is stored through SetException and ends parsing.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameRequestFriendResponse(dictionary, this); ; )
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
