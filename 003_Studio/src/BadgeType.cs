/// <summary>
/// The arena menus' badges by the bit that UserDataManager's badge flags keep for them
/// (GameDef.BADGE_*): new PvP (colosseum) and grand arena logs.
/// </summary>
public static class BadgeType
{
	public const int COLOSSEUM = GameDef.BADGE_PVP_LOG;
	public const int GRAND_ARENA = GameDef.BADGE_GA_LOG;
}
