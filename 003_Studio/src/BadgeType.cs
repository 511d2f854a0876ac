/// <summary>
/// The arena menus' badges by the bit that UserDataManager's badge flags keep for them
/// (GameDef.BADGE_*): new PvP (colosseum) and grand arena logs.
/// </summary>
public enum BadgeType
{
	COLOSSEUM = GameDef.BADGE_PVP_LOG,
	GRAND_ARENA = GameDef.BADGE_GA_LOG,
}
