namespace Studio
{
	/// <summary>
	/// Implicit values from 0. Inserting a member renumbers every later one.
	/// </summary>
	public enum CpShopItemDef
	{
		CP,
		ITEM_PACK,
		NOAH_OFFER,
		OMAKE,
		SHOP_OFFER,
		MONTHLY_CARD,
		/// <summary>
		/// The same item kind as CP, under the name ShopItemCell reads.
		/// </summary>
		GEM = CP
	}
}
