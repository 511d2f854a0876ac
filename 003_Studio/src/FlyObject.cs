using UnityEngine;

/// <summary>
/// A projectile in flight (arrow, shell, magic...): it flies from its owner toward its target
/// at the fly row's speed and, on arrival, hits with the attack's hit rows; a piercing one flies
/// on through the targets up to its distance.
/// </summary>
public class FlyObject
{
	public const float DEFAULT_SPEED = 30.0f;
	public const float DEFAULT_DISTANCE = 50.0f;
	public const float ARRIVE_RANGE = 0.5f;

	public bool m_active;
	public int m_pl_idx;
	public BtlObject m_owner;
	public CharaHero m_owner_chara;
	public AttackData m_attack_data;
	public AttackFlyData m_fly_data;
	public BtlObject m_tgt_object;
	public Vector3 m_pos;
	public Vector3 m_tgt_pos;
	public float m_rot_y;
	public float m_flown;
	public int m_hit_count;
	public int m_attack_uniq;
	public int m_motion_uniq;
	public bool m_no_time_stop;

	static int s_attack_uniq;

	public static float GetFlyingDistance(AttackFlyData fly_data)
	{
		return (fly_data != null && fly_data.distance > 0.0f) ? fly_data.distance : DEFAULT_DISTANCE;
	}

	public static bool IsPierceFly(AttackFlyData fly_data)
	{
		return fly_data != null && fly_data.pierce_flg;
	}

	/// <summary>A shell: it falls on the target's position and bursts there.</summary>
	public static bool IsHoubutuFly(AttackFlyData fly_data)
	{
		return fly_data != null && fly_data.fly_type == FLY_TYPE.TARGET_BOM;
	}

	public void Set(int pl_idx, BtlObject owner, CharaHero hero, AttackData attack_data, AttackFlyData fly_data, int motion_uniq, Vector3 pos, float rot_y, bool no_time_stop, BtlObject tgt_object)
	{
		m_active = true;
		m_pl_idx = pl_idx;
		m_owner = owner;
		m_owner_chara = hero;
		m_attack_data = attack_data;
		m_fly_data = fly_data;
		m_tgt_object = tgt_object;
		m_pos = pos;
		if (fly_data != null)
		{
			m_pos += Quaternion.Euler(0.0f, rot_y, 0.0f) * new Vector3(fly_data.mx, fly_data.my, fly_data.mz);
		}
		m_rot_y = rot_y;
		m_tgt_pos = (tgt_object != null) ? tgt_object.GetPosition() : m_pos + Quaternion.Euler(0.0f, rot_y, 0.0f) * Vector3.forward * GetFlyingDistance(fly_data);
		m_flown = 0.0f;
		m_hit_count = 0;
		m_attack_uniq = ++s_attack_uniq;
		m_motion_uniq = motion_uniq;
		m_no_time_stop = no_time_stop;
	}

	/// <summary>The projectile no longer hits anything (the target countered or vanished).</summary>
	public void SetHitForceClear()
	{
		m_active = false;
	}

	/// <summary>One frame of flight; returns false once the projectile is gone.</summary>
	public bool Exec(float frame_time)
	{
		if (!m_active) return false;
		if (m_owner == null)
		{
			m_active = false;
			return false;
		}
		if (m_tgt_object != null && m_tgt_object.IsLive() && !IsPierceFly(m_fly_data) && !IsHoubutuFly(m_fly_data))
		{
			m_tgt_pos = m_tgt_object.GetPosition();
		}
		float speed = (m_fly_data != null && m_fly_data.speed > 0.0f) ? m_fly_data.speed : DEFAULT_SPEED;
		Vector3 to = m_tgt_pos - m_pos;
		float step = speed * frame_time;
		if (IsPierceFly(m_fly_data))
		{
			Vector3 dir = Quaternion.Euler(0.0f, m_rot_y, 0.0f) * Vector3.forward;
			m_pos += dir * step;
			m_flown += step;
			HitAround(m_pos, m_owner.GetRadius() + 1.0f);
			if (m_flown >= GetFlyingDistance(m_fly_data)) m_active = false;
			return m_active;
		}
		if (to.magnitude <= Mathf.Max(step, ARRIVE_RANGE))
		{
			m_pos = m_tgt_pos;
			Arrive();
			m_active = false;
			return false;
		}
		m_pos += to.normalized * step;
		m_flown += step;
		return true;
	}

	void Arrive()
	{
		if (IsHoubutuFly(m_fly_data) || m_tgt_object == null)
		{
			float radius = (m_fly_data != null && m_fly_data.range_radius > 0.0f) ? m_fly_data.range_radius : ARRIVE_RANGE * 2.0f;
			HitAround(m_pos, radius);
		}
		else
		{
			Hit(m_tgt_object);
		}
	}

	void HitAround(Vector3 center, float radius)
	{
		foreach (BtlObject obj in BtlTargetSearch.GetBtlObjectAll())
		{
			if (obj == null || obj.m_pl_idx == m_pl_idx || !obj.IsLive()) continue;
			if ((obj.GetPosition() - center).magnitude <= radius + obj.GetRadius()) Hit(obj);
		}
	}

	/// <summary>Every hit row of the attack hits the object once (the object's damage cache stops repeats).</summary>
	void Hit(BtlObject tgt)
	{
		if (tgt == null || !tgt.IsLive() || m_attack_data == null || m_attack_data.hit == null) return;
		bool hit = false;
		foreach (int hit_id in m_attack_data.hit)
		{
			if (hit_id == CLConst.UID_NON) continue;
			AttackHitData hit_data = DataTableManager.GetData<AttackHitData>(hit_id);
			if (hit_data == null || !tgt.CheckAndSetDamageData(m_attack_data, hit_data, m_attack_uniq)) continue;
			tgt.Damage(m_owner, m_owner.GetAttackType(), m_attack_data, hit_data, this, m_owner.m_attack_param, m_owner.m_passive_param, m_rot_y);
			hit = true;
		}
		if (hit) m_hit_count++;
	}
}
