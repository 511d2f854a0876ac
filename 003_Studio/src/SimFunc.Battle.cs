/// <summary>
/// Whether a hero may be put on a ship (the sortie window's check).
/// </summary>
public partial class SimFunc
{
	/// <summary>
	/// A hero may board a ship that the player has, that is built (not under construction, level
	/// above 0) and that is not a resource ship; the hero must be the player's.
	/// </summary>
	public static bool IsPossibleHeroSetShip(long user_hero_id, long ship_key)
	{
		SvShipAllData ship;
		if (!UserDataManager.Heroes.ContainsKey(user_hero_id) || !UserDataManager.Ships.TryGetValue(ship_key, out ship)) return false;
		if (ship.is_building != 0 || ship.level <= 0) return false;
		return !ShipUtil.IsResouce(ship.ship_id);
	}
}
