using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The target marks of the mother ship's cannon: one per enemy ship object, made when the battle
/// UI starts.
/// </summary>
public class BtlCannonTargetManager : MonoBehaviour
{
	public List<BtlObject> m_targets = new List<BtlObject>();

	public void Load()
	{
		m_targets.Clear();
		foreach (Ship ship in BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.ENEMY).m_ship)
		{
			m_targets.AddRange(ship.GetShipObject());
		}
	}
}
