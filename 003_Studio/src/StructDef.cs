/// <summary>
/// Kinds of the ship structures as the map compares them with the master data's ship type.
/// </summary>
public static class StructDef
{
	public enum eShipType
	{
		MOTHER_SHIP = BTL_SHIP_TYPE.MOTHER,
	}
}
