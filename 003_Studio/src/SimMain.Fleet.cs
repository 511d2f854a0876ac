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
	}
}
