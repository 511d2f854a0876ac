/*
 * Reads the AcceptFriendRequest reply by stepping ServerResponseParseHelper's parser. Only
 * MoveNext is in the try, since C# forbids yield inside a try with a catch, and an exception goes
 * to SetException and ends iteration.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameAcceptFriendRequest: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameAcceptFriendRequestResponse : ServerWebResponse
{

	public GameAcceptFriendRequestResponse()
	{
		__type = "GameAcceptFriendRequest";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameAcceptFriendRequestResponse(dictionary, this); ; )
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
