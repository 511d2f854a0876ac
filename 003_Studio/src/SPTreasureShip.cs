/// <summary>
/// The special treasure ship that may join a quest's enemy fleet.
/// </summary>
public static class SPTreasureShip
{
	/// <summary>Ship id of the special treasure ship (its asset bundle is loaded for the enemy side).</summary>
	public const int SP_TREASURE_SHIP = 9001;
}
