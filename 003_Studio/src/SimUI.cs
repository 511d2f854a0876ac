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
		// The selected building's buttons and the build gauges are the home port's own parts.
		if ( m_building_set_ui == null )
		{
			m_building_set_ui = gameObject.AddComponent<SimBuildingSetUI>();
		}
		if ( m_sim_build_product == null )
		{
			m_sim_build_product = gameObject.AddComponent<SimBuildProduct>();
		}
		// The hero list that the hero list landmark opens, hidden until then.
		if ( m_hero_list_new == null )
		{
			m_hero_list_new = HeroListWindowNew.Create();
		}
		if ( m_sim_main_ui != null )
		{
			m_sim_main_ui.Load();
			// The chat line over the main buttons shows the newest chat, as the guild screen's does.
			SingletonBase<ChatViewController>.Instance.SetOneLineMessage( m_sim_main_ui.ChatOneLineMessage );
		}
		if ( m_sim_build_product != null )
		{
			m_sim_build_product.Load();
		}
	}
}
