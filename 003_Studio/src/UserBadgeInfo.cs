/// <summary>
/// The badges by the bit that UserDataManager's badge flags keep for them (GameDef.BADGE_*), as
/// UserDataManager.IsBadgeValid takes them.
/// </summary>
public class UserBadgeInfo
{
	public enum TYPE
	{
		GA_LOG = GameDef.BADGE_GA_LOG,
	}
}
