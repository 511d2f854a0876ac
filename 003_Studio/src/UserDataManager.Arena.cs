using System.Collections.Generic;

/// <summary>
/// The player's friends (part 09): the friend list and its summary as user_data brings them, and
/// the player's own friend code from GetUserData.
/// </summary>
public partial class UserDataManager
{
	static Dictionary<int, SvFriendProfileData> s_friends = new Dictionary<int, SvFriendProfileData>();

	/// <summary>Friends and pending requests by user id (SvFriendProfileData.status tells them apart).</summary>
	public static Dictionary<int, SvFriendProfileData> Friends
	{
		get { return s_friends; }
	}

	public static SvFriendSummaryData FriendSummary { get; private set; }

	/// <summary>The code that other players search this player by.</summary>
	public static int FriendCode { get; set; }

	static void SetFriends( SvFriendProfileData[] friends, SvFriendSummaryData summary, bool all )
	{
		if ( friends != null || all )
		{
			s_friends.Clear();
			foreach ( SvFriendProfileData friend in friends ?? new SvFriendProfileData[0] )
			{
				s_friends[friend.user_id] = friend;
			}
		}
		if ( summary != null )
		{
			FriendSummary = summary;
		}
	}
}
