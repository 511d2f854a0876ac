/// <summary>
/// Item categories of shop lineups under the names ScoutCell reads; the values are ItemDef ids.
/// </summary>
public static class ItemCategoryDef
{
	public const int FOOD = ItemDef.FOOD;
	public const int GEM = ItemDef.CP;
	public const int SHIP = ItemDef.SHIP;
	public const int HERO = ItemDef.HERO;
	public const int CREW = ItemDef.CREW;
	public const int DISMANTLE = ItemDef.SHIP_DESIGN_DRAWING;
	public const int GACHA_POINT = ItemDef.FREE_GACHA_POINT;
	public const int DECO_POINT = ItemDef.DECORATION_POINT;
	public const int ARENA_POINT = ItemDef.PERIDOT_POINT;
	public const int TRAVEL_POINT = ItemDef.TRAVEL_POINT;
	public const int DOCKYARD_POINT = ItemDef.DOCKYARD_POINT;
	public const int SHIP_STOCK = ItemDef.SALE_SHIP;
}
