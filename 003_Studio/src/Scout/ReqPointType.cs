namespace Scout
{
	/// <summary>
	/// The point a premium shop item is paid with (point_type, ItemDef ids as ScoutCell.Conv2Enum
	/// reads them).
	/// </summary>
	public static class ReqPointType
	{
		public const int Gold = ItemDef.GOLD;
		public const int Food = ItemDef.FOOD;
		public const int CP = ItemDef.CP;
		public const int GachaPoint = ItemDef.FREE_GACHA_POINT;
		public const int DecoPoint = ItemDef.DECORATION_POINT;
		public const int PeridotPoint = ItemDef.PERIDOT_POINT;
		public const int TravelPoint = ItemDef.TRAVEL_POINT;
		public const int DockyardPoint = ItemDef.DOCKYARD_POINT;
	}
}
