namespace Scout
{
	/// <summary>
	/// Which shop an IScoutItem belongs to; PurchaseConnection routes a purchase by it.
	/// Scout, Lineup and ItemPack all name the scout lineup (ScoutItem_Lineup).
	/// </summary>
	public enum PurchaceCategory
	{
		Scout,
		Lineup = Scout,
		ItemPack = Scout,
		WantedPoster,
		DecorationPoint,
		GaShop,
		PremiumItem,
		Dockyard
	}
}
