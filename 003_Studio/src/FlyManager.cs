using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the projectiles of the battle: units and ship weapons hand their shots to it, and each
/// battle frame it moves them and lets them hit.
/// </summary>
public class FlyManager : MonoBehaviour
{
	public const int FLY_OBJECT_MAX = 256;

	FlyObject[] m_fly = new FlyObject[0];
	HashSet<int> m_load_fly_id = new HashSet<int>();

	public void Load()
	{
		m_fly = new FlyObject[FLY_OBJECT_MAX];
		for (int i = 0; i < m_fly.Length; i++) m_fly[i] = new FlyObject();
	}

	public void Init()
	{
		foreach (FlyObject fly in m_fly) fly.m_active = false;
	}

	/// <summary>Notes the projectiles a unit's attack uses so that their rows are ready.</summary>
	public void SetLoadFlyAttackID(AttackData attack_data, int pl_idx)
	{
		if (attack_data == null || attack_data.fly == null) return;
		foreach (int fly_id in attack_data.fly)
		{
			if (fly_id != CLConst.UID_NON) m_load_fly_id.Add(fly_id);
		}
	}

	/// <summary>Starts a projectile; returns its index, or -1 when none is free.</summary>
	public int SetFlyObject(int pl_idx, BtlObject owner, CharaHero hero, AttackData attack_data, int attack_motion_id, int fly_id, Vector3 pos, float rot_y, bool no_time_stop, BtlObject tgt_object)
	{
		AttackFlyData fly_data = (fly_id != CLConst.UID_NON) ? DataTableManager.GetData<AttackFlyData>(fly_id) : null;
		for (int i = 0; i < m_fly.Length; i++)
		{
			if (m_fly[i].m_active) continue;
			m_fly[i].Set(pl_idx, owner, hero, attack_data, fly_data, attack_motion_id, pos, rot_y, no_time_stop, tgt_object);
			return i;
		}
		return -1;
	}

	/// <summary>The shots of a unit that have not arrived vanish (the unit died or was stopped).</summary>
	public void CancelWaitFlyObject(BtlObject owner)
	{
		foreach (FlyObject fly in m_fly)
		{
			if (fly.m_active && fly.m_owner == owner) fly.m_active = false;
		}
	}

	public void Exec()
	{
		foreach (FlyObject fly in m_fly)
		{
			if (fly.m_active) fly.Exec(BtlDef.FRAME_TIME);
		}
	}

}
