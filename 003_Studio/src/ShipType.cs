/// <summary>
/// Ship kinds as the ship table's ship_type holds them: BIG is the mother ship.
/// </summary>
public enum ShipType
{
	BIG = BTL_SHIP_TYPE.MOTHER,
}
