/// <summary>
/// The members of the player's data that the start (login drama) reads.
/// </summary>
public partial class UserDataManager
{
	static bool s_has_login_drama;

	/// <summary>
	/// The server has a login drama for the player to see (UserData.has_login_drama of the last
	/// whole user data).
	/// </summary>
	public static bool HasLoginDrama
	{
		get { return s_has_login_drama; }
	}
}
