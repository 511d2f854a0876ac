/*
 * Holds the friend list reply; parsing steps the helper that fills friend_code and friend_list,
 * and it stops at the helper's end or first exception.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetFriendList: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetFriendListResponse : ServerWebResponse
{
	public int friend_code;
	public SvFriendProfileData[] friend_list;

	public GameGetFriendListResponse()
	{
		__type = "GameGetFriendList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetFriendListResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				// The exception is stored, not rethrown, so callers have to look for it on the
				// response.
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
