public class LoginTable
{
	/// <summary>
	/// The login step handed to LoginUtil.LoginInfo; the normal game login is 1, as the other
	/// callers pass it.
	/// </summary>
	public enum LoginStep
	{
		NORMAL = 1
	}
}
