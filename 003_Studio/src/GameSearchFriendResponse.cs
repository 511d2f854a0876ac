/*
 * GameSearchFriend reply whose friend field starts null. ParseResponse steps the helper enumerator
 * and stores any parse exception through SetException.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameSearchFriend: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameSearchFriendResponse : ServerWebResponse
{
	public SvFriendProfileData friend;

	public GameSearchFriendResponse()
	{
		__type = "GameSearchFriend";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameSearchFriendResponse(dictionary, this); ; )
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
			// Each completed step hands the inner enumerator back to the caller.
			yield return en;
		}
	}
}
