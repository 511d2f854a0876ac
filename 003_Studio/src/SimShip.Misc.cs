using UnityEngine;

/// <summary>
/// A ship of the home port tapped: it becomes the fleet's selected ship, the one the fleet bar's
/// buttons act on.
/// </summary>
public partial class SimShip
{
	public override void OnTapEvent()
	{
		SimMain.GetSimMain().GetFleetSetManager.m_selected_sim_ship = this;
	}
}
