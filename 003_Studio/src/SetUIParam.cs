using UnityEngine;

/// <summary>
/// The level line of a ship's info: its level and the ship level cap.
/// </summary>
public class SetUIParam : MonoBehaviour
{
	[SerializeField]
	private UILabel m_level;

	public void SetShip(int ship_id, int level)
	{
		m_level.text = string.Format(Localization.Get("COMMON_ICON_LEVEL"), level) + "/" + SimDef.SHIP_LEVEL_MAX;
	}
}
