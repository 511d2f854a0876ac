/// <summary>
/// Clearing a new-badge flag (new_badge_flags, one bit a badge) once its screen has been seen.
/// </summary>
public partial class UserDataManager
{
	/// <summary>
	/// Lowers the badge bits given (e.g. 32, the shop's) in NewBadgeFlags.
	/// </summary>
	public static void InvalidateBadge( int badge )
	{
		NewBadgeFlags &= ~badge;
	}
}
