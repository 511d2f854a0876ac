/// <summary>
/// The home port's fleet: the ships placed on the sea (FleetSetManager).
/// </summary>
public partial class SimMain
{
	public FleetSetManager m_fleet_set_manager;

	public FleetSetManager GetFleetSetManager
	{
		get { return m_fleet_set_manager; }
	}

	partial void LoadFleet()
	{
		m_fleet_set_manager = Find( m_fleet_set_manager );
	}
}
