using UnityEngine;

/// <summary>
/// The home port's fleet: the ships placed on the sea (FleetSetManager) and the heroes on board.
/// </summary>
public partial class SimMain
{
	public FleetSetManager m_fleet_set_manager;

	public SimCharaManager m_chara_manager;

	public SimCharaManager GetCharaManager
	{
		get { return m_chara_manager; }
	}

	public FleetSetManager GetFleetSetManager
	{
		get { return m_fleet_set_manager; }
	}

	partial void LoadFleet()
	{
		m_fleet_set_manager = Find( m_fleet_set_manager );
		m_chara_manager = Find( m_chara_manager );
		PlaceShips( m_fleet_set_manager );
	}

	/// <summary>
	/// The ships placed (placement_id) stand where they were left on the sea, in the fleet given:
	/// the player's, or a friend's in the friend's port (FriendSimMain).
	/// </summary>
	public static void PlaceShips( FleetSetManager fleet )
	{
		foreach ( SvShipAllData data in UserDataManager.Ships.Values )
		{
			if ( data.placement_id <= 0 )
			{
				continue;
			}
			SimShip ship = new GameObject( "SimShip_" + data.key ).AddComponent<SimShip>();
			ship.transform.parent = fleet.transform;
			ship.transform.position = new Vector3( data.pos_x, 0.0f, data.pos_y );
			ship.Load( fleet.m_ship_list.Count, data );
			fleet.m_ship_list.Add( ship );
		}
	}
}
