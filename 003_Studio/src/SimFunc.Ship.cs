/// <summary>
/// What the next level of a ship asks for (the ship's level table): its blueprints and its gold.
/// </summary>
public partial class SimFunc
{
	// The item category of the ship blueprints; the item id is the ship id.
	const int ITEM_CATEGORY_DRAWING = 17;

	public static bool IsHaveEnoughDrawing( int ship_id, int level )
	{
		SvShipLevelData next = BaseDataManager.GetSvShipLevelData( ship_id, level + 1 );
		if ( next == null )
		{
			return false;
		}
		SvItemData drawing = UserDataManager.GetItemData( ITEM_CATEGORY_DRAWING, ship_id );
		return ( drawing != null ? drawing.num : 0 ) >= next.req_drawings;
	}

	public static bool IsHaveEnoughGold( int ship_id, int level )
	{
		SvShipLevelData next = BaseDataManager.GetSvShipLevelData( ship_id, level + 1 );
		return next != null && UserDataManager.Param.gold >= next.gold;
	}
}
