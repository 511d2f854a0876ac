public class MenuManager
{
	/// <summary>
	/// The user's login_bonus flag: DEFAULT (1) while today's login bonus waits to be fetched, as
	/// the special login bonus flag is 1 while it waits.
	/// </summary>
	public enum LOGIN_BONUS_TYPE
	{
		DEFAULT = 1
	}
}
