using UnityEngine;

/// <summary>
/// The home port's screens (SimMain's GetSimUI): the main buttons, the action buttons of the
/// selected building and the build gauges over the buildings.
/// </summary>
public partial class SimUI : MonoBehaviour
{
	public SimMainUI m_sim_main_ui;
	public SimBuildingSetUI m_building_set_ui;
	public SimBuildProduct m_sim_build_product;

	public void Load()
	{
		if ( m_sim_main_ui != null )
		{
			m_sim_main_ui.Load();
		}
		if ( m_sim_build_product != null )
		{
			m_sim_build_product.Load();
		}
	}
}
