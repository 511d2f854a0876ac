/// <summary>
/// The bar shown while a ship of the fleet is picked (the resource ship tutorials tap its upgrade
/// button).
/// </summary>
public partial class SimUI
{
	public SimFleetSetUI m_fleet_set_ui;
}
