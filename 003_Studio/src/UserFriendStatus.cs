/// <summary>
/// A player's friend status as the server gives it (SvFriendProfileData.status): 1 requested by the
/// player, 2 a request received (FriendWindow.FriendStatus.RecievedApproval), 3 a friend.
/// </summary>
public class UserFriendStatus
{
	public class type
	{
		public const int REQUESTED = 1;
	}
}
