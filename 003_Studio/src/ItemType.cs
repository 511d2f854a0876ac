/// <summary>
/// The item categories a dockyard lineup item is compared with (GameDef's PRIZE_TYPE values).
/// </summary>
public static class ItemType
{
	/// <summary>A ship: the item is built as a ship rather than given as an item.</summary>
	public const int 器材で艦を建造 = GameDef.PRIZE_TYPE_SHIP;
}
