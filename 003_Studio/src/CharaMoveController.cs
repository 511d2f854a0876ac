using UnityEngine;

/// <summary>
/// Moves a unit: it walks (or flies) toward its target until the target is in attack range,
/// falls with gravity, and lands on a ship's deck or in the sea (BtlFunc.CalcMoveCollision).
/// The ground and fly controllers differ in gravity and in what they can stand on.
/// </summary>
public abstract class CharaMoveController
{
	public const float GRAVITY = 20.0f;
	public const float PATH_RECALC_TIME = 1.0f;

	/// <summary>A point the unit is sent to (by a skill or a jump); invalid when none is set.</summary>
	public struct ReservePoint
	{
		public bool valid;
		public Vector3 pos;

		public bool IsValid()
		{
			return valid;
		}
	}

	public CharaBase m_owner;
	public Vector3 m_speed;
	public bool m_air;
	public bool m_ocean;
	public bool m_is_climb;
	public bool m_chara_col_nasi;
	public bool m_def_range_off;
	public bool m_move_chain_win;
	public int m_now_cell_idx;
	public ReservePoint m_reserve_point;
	public bool m_fight;
	public float m_path_time;

	public virtual void Load(CharaBase owner)
	{
		m_owner = owner;
	}

	public virtual void Init()
	{
		m_speed = Vector3.zero;
		m_air = false;
		m_ocean = false;
		m_is_climb = false;
		m_chara_col_nasi = false;
		m_def_range_off = false;
		m_move_chain_win = false;
		m_now_cell_idx = -1;
		m_reserve_point = new ReservePoint();
		m_fight = false;
		m_path_time = 0.0f;
	}

	public void Setup(int now_cell_idx)
	{
		m_now_cell_idx = now_cell_idx;
	}

	public abstract float GetGravity();

	/// <summary>Puts the unit at a position (force: also stops its fall).</summary>
	public void SetPosition(Vector3 pos, bool force)
	{
		m_owner.transform.position = pos;
		if (force) m_speed = Vector3.zero;
	}

	/// <summary>The battle has started: the unit goes for its targets.</summary>
	public void SetFight()
	{
		m_fight = true;
	}

	public void FoundTarget()
	{
		m_path_time = 0.0f;
	}

	public void ResetPath()
	{
		m_reserve_point = new ReservePoint();
		m_path_time = 0.0f;
	}

	public void CancelPathRequest()
	{
		m_reserve_point = new ReservePoint();
	}

	public void ClearPathTime()
	{
		m_path_time = 0.0f;
	}

	/// <summary>A unit on a mast cannot attack from it while it climbs.</summary>
	public bool IsMastAttackOK()
	{
		return !m_is_climb;
	}

	public virtual void HitShip()
	{
		m_air = false;
		m_ocean = false;
		m_speed = Vector3.zero;
	}

	public virtual void HitOcean()
	{
		m_air = false;
		m_ocean = true;
		m_speed = Vector3.zero;
		Vector3 pos = m_owner.transform.position;
		pos.y = BtlMain.GetBtlMain().GetOceanHeight();
		m_owner.transform.position = pos;
	}

	/// <summary>
	/// The walk of one frame: toward the reserved point, or toward the target until it is in
	/// attack range.
	/// </summary>
	public virtual void Exec()
	{
		m_path_time += m_owner.GetFrameTime();
		if (!m_fight || m_air) return;
		Vector3 my_pos = m_owner.GetPosition();
		Vector3 goal;
		if (m_reserve_point.IsValid())
		{
			goal = m_reserve_point.pos;
		}
		else if (m_owner.m_tgt_object != null && m_owner.m_tgt_object.IsLive())
		{
			goal = m_owner.m_tgt_object.GetPosition();
			Vector3 d = goal - my_pos;
			d.y = 0.0f;
			if (!m_def_range_off && d.magnitude <= m_owner.GetAttackRange() + m_owner.m_tgt_object.GetRadius()) return;
		}
		else
		{
			return;
		}
		Vector3 dir = goal - my_pos;
		dir.y = 0.0f;
		float step = m_owner.GetMoveSpeed(m_ocean) * m_owner.GetFrameTime();
		if (dir.magnitude <= step)
		{
			my_pos.x = goal.x;
			my_pos.z = goal.z;
			m_reserve_point.valid = false;
		}
		else
		{
			my_pos += dir.normalized * step;
		}
		m_owner.transform.position = my_pos;
		if (dir.sqrMagnitude > 0.0f) m_owner.SetRotY(Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg);
		UpdateCell();
	}

	void UpdateCell()
	{
		if (m_owner.m_ship_pl_idx < 0 || m_owner.m_ship_idx < 0) return;
		m_now_cell_idx = m_owner.GetShipCellIdx(m_owner.m_ship_pl_idx, m_owner.m_ship_idx, m_owner.GetPosition());
	}

	/// <summary>The fall of one frame (knocked up or jumping), landing on a deck or in the sea.</summary>
	public virtual void ExecModelMove()
	{
		if (m_speed == Vector3.zero && !m_air) return;
		float dt = m_owner.GetFrameTime();
		Vector3 old_pos = m_owner.transform.position;
		m_speed.y -= GetGravity() * dt;
		Vector3 now_pos = old_pos + m_speed * dt;
		m_owner.transform.position = now_pos;
		m_air = true;

		int ship_pl_idx = -1;
		int ship_idx = -1;
		switch (BtlFunc.CalcMoveCollision(ref ship_pl_idx, ref ship_idx, now_pos, old_pos, 0.0f))
		{
			case COLLISION_HIT_TYPE.SHIP:
				Ship ship = BtlMain.GetBtlMain().GetShip(ship_pl_idx, ship_idx);
				m_owner.HitShip(ship_pl_idx, ship_idx, ship.transform);
				UpdateCell();
				break;
			case COLLISION_HIT_TYPE.OCEAN:
				m_owner.HitOcean();
				break;
		}
	}
}
