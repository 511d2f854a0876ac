using UnityEngine;

/// <summary>
/// A ship weapon that a hero's skill fires (ClShipLevelData.cannon): its attack is the weapon
/// row's attack, or its condition_attack when the hero's skill condition is met (ATTACK_CHANGE).
/// </summary>
public class ShipObjectWeaponSkill
{
	public Ship m_ship;
	public ShipObjectWeaponData m_wepn_data;
	protected int m_attack_set = CLConst.HERO_SKILL_COND_NG;
	protected float m_rot_y;

	public ShipObjectWeaponSkill(Ship ship, ShipObjectWeaponData wepn_data)
	{
		m_ship = ship;
		m_wepn_data = (wepn_data != null) ? wepn_data : new ShipObjectWeaponData();
	}

	/// <summary>The attack fires the way the ship faces when the skill starts.</summary>
	public void SetRotationBeforeSkill()
	{
		m_rot_y = (m_ship != null) ? m_ship.transform.eulerAngles.y : 0.0f;
	}

	public void SetWeaponAttackSet(int cond)
	{
		m_attack_set = cond;
	}

	public AttackData GetWeaponAttackData()
	{
		int id = m_wepn_data.attack;
		if (m_wepn_data.condition_type == SKILL_CONDITION.ATTACK_CHANGE && m_attack_set == CLConst.HERO_SKILL_COND_OK && m_wepn_data.condition_attack != CLConst.UID_NON)
		{
			id = m_wepn_data.condition_attack;
		}
		return DataTableManager.GetData<AttackData>(id);
	}

	/// <summary>Fires the weapon's attack for the hero from the ship's basic facility.</summary>
	public void Fire(CharaHero hero, bool no_time_stop)
	{
		AttackData attack_data = GetWeaponAttackData();
		BtlObject shooter = (m_ship != null) ? m_ship.GetBasicFacilityObject() : null;
		if (attack_data == null || shooter == null) return;
		int fly_id = (attack_data.fly != null && attack_data.fly.Length > 0) ? attack_data.fly[0] : 0;
		BtlMain.GetBtlMain().m_fly_manager.SetFlyObject(shooter.m_pl_idx, shooter, hero, attack_data, -1, fly_id, shooter.GetPosition(), m_rot_y, no_time_stop, hero.m_tgt_object);
	}
}
