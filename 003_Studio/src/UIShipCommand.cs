using UnityEngine;

/// <summary>
/// The mother ship's cannon command: its shots left; an ammo recovery object that breaks gives
/// its bullets back.
/// </summary>
public class UIShipCommand : MonoBehaviour
{
	public UILabel m_bullet_label;

	public void AddBullet(int bullet, Vector3 pos)
	{
		ShipCannonManager cannon = BtlMain.GetBtlMain().GetMotherShip(PLAYER_TYPE.PLAYER).GetShipCannonManager();
		cannon.AddBullet(bullet);
		if (m_bullet_label != null) m_bullet_label.text = cannon.GetShotRemain().ToString();
	}
}
