/// <summary>
/// The home port's screens (SimUI).
/// </summary>
public partial class SimMain
{
	public SimUI m_sim_ui;

	public SimUI GetSimUI
	{
		get { return m_sim_ui; }
	}

	partial void LoadUI()
	{
		m_sim_ui = Find( m_sim_ui );
		m_sim_ui.Load();
	}
}
