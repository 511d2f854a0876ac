/// <summary>
/// The home port's landmarks (SimBuildingManager) and their name tags.
/// </summary>
public partial class SimMain
{
	public SimBuildingManager m_building_manager;

	partial void LoadBuildings()
	{
		m_building_manager = Find( m_building_manager );
		if ( SimBuildingNameTagManager3D.Instance == null )
		{
			Find<SimBuildingNameTagManager3D>( null );
		}
		m_building_manager.Load();
	}

	partial void ExecBuildings()
	{
		m_building_manager.Exec();
	}
}
