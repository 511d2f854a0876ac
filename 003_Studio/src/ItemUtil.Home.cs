/// <summary>
/// The rewards of the map as item categories (GameDef.PRIZE_TYPE_*).
/// </summary>
public partial class ItemUtil
{
	/// <summary>What a battle or a quest gains, as the reward's category.</summary>
	public enum GainKind
	{
		MONEY = GameDef.PRIZE_TYPE_GOLD,
		FOOD = GameDef.PRIZE_TYPE_FOOD,
		CP = GameDef.PRIZE_TYPE_CP,
	}

	/// <summary>The resources as item categories.</summary>
	public enum Category
	{
		GOLD = GameDef.PRIZE_TYPE_GOLD,
		FOOD = GameDef.PRIZE_TYPE_FOOD,
		CP = GameDef.PRIZE_TYPE_CP,
	}
}
