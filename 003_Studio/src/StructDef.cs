/// <summary>
/// Kinds of the game's data as the map names them: the mother ship (BTL_SHIP_TYPE.MOTHER).
/// </summary>
public class StructDef
{
	public enum eShipType
	{
		MOTHER_SHIP = BTL_SHIP_TYPE.MOTHER,
	}
}
