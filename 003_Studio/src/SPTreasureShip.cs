/// <summary>
/// The special treasure ship that may join a quest's enemy fleet (its ship row, whose assets the
/// battle loads for the enemy side).
/// </summary>
public static class SPTreasureShip
{
	public const int SP_TREASURE_SHIP_ID = 9001;

	public static readonly SvShipAllData SP_TREASURE_SHIP = new SvShipAllData
	{
		ship_id = SP_TREASURE_SHIP_ID,
		level = 1,
		soldiers = new SvSoldierTeamObj[0],
		objdata = new SvShipObjectOne[0],
	};
}
