/// <summary>
/// Helpers of the ship's equipment (ship objects) read from the master data.
/// </summary>
public static class ShipObjectUtil
{
	/// <summary>
	/// True when any level row of the object gives it hit points (so it counts in the ship's HP).
	/// </summary>
	public static bool HasHp(int obj_id)
	{
		SvShipObjectData data = BaseDataManager.GetSvShipObjectData(obj_id);
		if (data == null || data.level == null) {
			return false;
		}
		foreach (SvShipObjectLevelData level in data.level) {
			if (level.hp > 0) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The object's name; empty for an id the master data lacks.
	/// </summary>
	public static string GetObjName(int obj_id)
	{
		SvShipObjectData data = BaseDataManager.GetSvShipObjectData(obj_id);
		return (data != null) ? data.obj_name : string.Empty;
	}
}
