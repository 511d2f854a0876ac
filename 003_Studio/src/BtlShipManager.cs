using UnityEngine;

/// <summary>
/// Moves one side's fleet: at the start of the battle the attacking ships sail up to the
/// defending mother ship, in a chain battle they sail on to the next enemy, and they stop when the
/// battle ends.
/// </summary>
public class BtlShipManager
{
	/// <summary>
	/// Ships stop this far short of the ship they sail to: the bow at its side (half a deck's
	/// width), so that the heroes can board.
	/// </summary>
	public const float APPROACH_DISTANCE = ShipGrid.DEFAULT_WIDTH * BtlDef.CELL_SIZE * 0.5f;
	public const float NEXT_BATTLE_DISTANCE = 40.0f;

	BtlPlayer m_player;
	bool m_moving;

	public BtlShipManager(BtlPlayer player)
	{
		m_player = player;
	}

	public void Init()
	{
		m_moving = false;
	}

	/// <summary>The attacking side's ships sail up to the other side's mother ship.</summary>
	public void BattleStart()
	{
		if (!m_player.m_start_data.ship_atk) return;
		BtlPlayer en = BtlMain.GetBtlMain().GetBtlPlayer(1 - m_player.m_index);
		if (en.m_ship.Length == 0) return;
		Vector3 tgt = en.m_ship[en.m_mother_ship_index].GetShipPosition();
		foreach (Ship ship in m_player.m_ship)
		{
			if (!ship.IsLive() || ship.IsFort()) continue;
			Vector3 dir = tgt - ship.GetShipPosition();
			dir.y = 0.0f;
			if (dir.magnitude <= APPROACH_DISTANCE) continue;
			ship.MoveToTarget(tgt - dir.normalized * APPROACH_DISTANCE);
			m_moving = true;
		}
	}

	/// <summary>After a chain round the fleet sails ahead to where the next enemy appears.</summary>
	public void MoveToNextBattle()
	{
		foreach (Ship ship in m_player.m_ship)
		{
			if (!ship.IsLive()) continue;
			ship.MoveToTarget(ship.GetShipPosition() + ship.transform.right * NEXT_BATTLE_DISTANCE);
			m_moving = true;
		}
	}

	public void EndBattle()
	{
		foreach (Ship ship in m_player.m_ship)
		{
			ship.m_move_controller.Stop();
		}
		m_moving = false;
	}

	public void Exec()
	{
		if (!m_moving) return;
		m_moving = !IsArrived();
	}

	public bool IsArrived()
	{
		foreach (Ship ship in m_player.m_ship)
		{
			if (ship.IsLive() && !ship.IsStop()) return false;
		}
		return true;
	}
}
