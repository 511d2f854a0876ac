namespace Sim
{
	/// <summary>
	/// The home port menu's badges by the bit that UserDataManager's badge flags keep for them
	/// (GameDef.BADGE_*), as SimNewBadgeManager.InvalidateBadge takes them.
	/// </summary>
	public static class SimNewBadgeKind
	{
		public const int MENU_FRIEND = GameDef.BADGE_FRIEND;
	}
}
