/// <summary>
/// The item categories of the potions that refill the costs (GameDef's PRIZE_TYPE values, which the consume classes
/// also write as numbers: stamina 8, PvP cost 9, GA cost 30).
/// </summary>
public static class eItemType
{
	public const int EL_STAMINA_POTION = GameDef.PRIZE_TYPE_STAMINA_RECOVERY_POTION;
	public const int EL_PVP_COST_POTION = GameDef.PRIZE_TYPE_PVP_RECOVERY_POTION;
	public const int EL_GA_COST_POTION = GameDef.PRIZE_TYPE_GA_COST_RECOVERY_POTION;
}
