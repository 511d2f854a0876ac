using UnityEngine;

/// <summary>
/// The ship info window: its parts show one of the player's ships (by user ship id); the ship
/// upgrade window (ShipUpgradeInfoWindow) holds it. Its Animation plays the opening; the parts
/// wait for it before filling their icons.
/// </summary>
public class ShipInfoWindow : SingletonBase<ShipInfoWindow>
{
	[SerializeField]
	private ShipInfoWindowPartBase[] m_parts;

	public void SetData(long user_ship_id, bool is_button)
	{
		foreach (ShipInfoWindowPartBase part in m_parts) {
			part.SetData(user_ship_id, is_button);
		}
	}
}
