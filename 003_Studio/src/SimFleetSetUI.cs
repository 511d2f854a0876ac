using UnityEngine;

/// <summary>
/// The home port's bar for the ship picked in the fleet: its upgrade button opens the picked
/// ship's upgrade window, whose upgrade starts the ship's upgrade.
/// </summary>
public class SimFleetSetUI : MonoBehaviour
{
	public UIButton m_upgrade_button;

	void Start()
	{
		UIEventListener.Get(m_upgrade_button.gameObject).onClick = OnClickUpgrade;
	}

	private void OnClickUpgrade(GameObject go)
	{
		FleetSetManager fleet_manager = SimMain.GetSimMain().GetFleetSetManager;
		SimShip ship = fleet_manager.m_selected_sim_ship;
		// Nothing to upgrade while no ship is picked.
		if (ship == null)
		{
			return;
		}
		SeManager.PlaySelect();
		ShipUpgradeInfoWindow.Open(ship.m_user_ship_id, () => fleet_manager.StartUpgradeUserShip(ship), null);
	}
}
