/// <summary>
/// The home port's badges as bits of UserDataManager.NewBadgeFlags.
/// </summary>
public enum SimBadge
{
	MAIL_BOX = NewBadgeFlags.NewMailBox,
}
