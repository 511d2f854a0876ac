/// <summary>
/// The motions of a ship (master table row), one per BTL_SHIP_MOTION_TYPE.
/// </summary>
public class ShipMotionData
{
	public DataTableKey key;

	public ShipMotionOneData[] motion_one;
}
