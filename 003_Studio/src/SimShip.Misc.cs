using UnityEngine;

/// <summary>
/// A ship of the home port tapped: it becomes the fleet's selected ship, the one the fleet bar's
/// buttons act on. Its collider stands on the tap layer, where the home port's taps are cast for
/// it (as FleetSetControllerBase casts for a ship).
/// </summary>
public partial class SimShip
{
	void Awake()
	{
		gameObject.layer = (int)GameDefine.ObjectLayerType.SimTapEventOnly;
		gameObject.AddComponent<BoxCollider>();
	}

	public override void OnTapEvent()
	{
		SimMain.GetSimMain().GetFleetSetManager.m_selected_sim_ship = this;
	}
}
