/// <summary>
/// What a map symbol hands out, as item categories (GameDef.PRIZE_TYPE_*).
/// </summary>
public class SmithUtil
{
	public enum SmithItemCategory
	{
		SHIP = GameDef.PRIZE_TYPE_SHIP,
		HERO = GameDef.PRIZE_TYPE_HERO,
		ITEM_HUMAN = GameDef.PRIZE_TYPE_SHIP_DESIGN_DRAWING,
		ITEM_WANTED = GameDef.PRIZE_TYPE_HERO_WANTED_POSTER,
		ITEM_MOUNT = GameDef.PRIZE_TYPE_LANDMARK,
	}
}
