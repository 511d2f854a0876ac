/// <summary>
/// The windows' badges by the bit that UserDataManager's badge flags keep for them (GameDef.BADGE_*),
/// as SimNewBadgeManager.InvalidateBadge takes them.
/// </summary>
public static class NewBadgeKind
{
	public const int LogWindow = GameDef.BADGE_PVP_LOG;
}
