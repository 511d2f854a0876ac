using UnityEngine;

/// <summary>
/// Pushes ships apart when they overlap (when the ships move by transform, not by rigidbody):
/// each frame every pair of live ships of both sides is checked and their move controllers get
/// the collision to apply.
/// </summary>
public class ShipPhisicSimulator
{
	Ship[] m_ships = new Ship[0];

	public void Load(Ship[] ships_0, Ship[] ships_1)
	{
		m_ships = new Ship[ships_0.Length + ships_1.Length];
		ships_0.CopyTo(m_ships, 0);
		ships_1.CopyTo(m_ships, ships_0.Length);
	}

	public void Exec()
	{
		for (int i = 0; i < m_ships.Length; i++)
		{
			if (m_ships[i] == null || !m_ships[i].IsLive()) continue;
			for (int j = 0; j < m_ships.Length; j++)
			{
				if (i == j || m_ships[j] == null || !m_ships[j].IsLive()) continue;
				m_ships[i].m_move_controller.CalcCollision(m_ships[j]);
			}
		}
		foreach (Ship ship in m_ships)
		{
			if (ship != null && ship.IsLive()) ship.m_move_controller.ApplyCollision();
		}
	}
}
