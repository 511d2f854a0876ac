/*
 * Models one deck object in battle. Load must run before Init, since Init copies HP and attack
 * from the server row that Load stores. Exec runs the base step and the weapon only while HP is
 * above zero. Damage lowers HP and shield and records the loss in the game params. When HP reaches
 * zero, it credits the attacker, raises eventDead and tells the battle UI.
 */
using UnityEngine;

/// <summary>
/// An object on a ship's deck (cannon, tower, bridge, tank...): the BtlObject that units and
/// cannons attack. Its HP and attack come from the user's ship object row; an object with a
/// weapon fires at the nearest enemy in range.
/// </summary>
public class ShipObject : BtlObject
{
	public Ship m_owner;
	public ClShipObjectData m_cl_ship_obj_data;
	public SvShipObjectOne m_sv_obj_data;
	public ShipObjectParam m_param = new ShipObjectParam();
	public ShipObjectWeaponData m_weapon_data;
	public AttackData m_weapon_attack_data;
	/// <summary>
	/// Seconds built up since the last shot; it resets only when a shot is fired.
	/// </summary>
	float m_weapon_timer;

	/// <summary>Objects of the ship's own data; objects that skills add are not (they are saved apart).</summary>
	public bool IsBasicFacility { get; set; }

	public void Load(Ship owner, BtlPlayer my_player, BtlPlayer en_player, int pl_idx, int ship_idx, int idx, SvShipObjectOne obj_data)
	{
		m_owner = owner;
		m_sv_obj_data = obj_data;
		IsBasicFacility = true;
		m_cl_ship_obj_data = DataTableManager.GetData<ClShipObjectData>(obj_data.obj_id);
		// An empty row stands in for an unknown id, so later reads never meet null and its
		// weapon_id of 0 gives no weapon.
		if (m_cl_ship_obj_data == null) m_cl_ship_obj_data = new ClShipObjectData();
		BTL_OBJ_TYPE type = owner.IsMonster() ? BTL_OBJ_TYPE.MONSTER : BTL_OBJ_TYPE.SHIP_OBJ;
		base.Load(my_player, en_player, type, pl_idx, ship_idx, idx);
		m_ship_idx = ship_idx;
		m_name = m_cl_ship_obj_data.obj_name;
		m_radius = 1.0f;
		m_height = 2.0f;
		if (m_cl_ship_obj_data.weapon_id > 0)
		{
			m_weapon_data = DataTableManager.GetData<ShipObjectWeaponData>(m_cl_ship_obj_data.weapon_id);
			if (m_weapon_data != null) m_weapon_attack_data = DataTableManager.GetData<AttackData>(m_weapon_data.attack);
		}
		// The slot index is clamped to the last cell, so index 9 on a six-cell ship sits on cell
		// 5.
		transform.localPosition = owner.Grid.ShipCells[Mathf.Min(obj_data.index, owner.Grid.ShipCells.Length - 1)].center;
	}

	public override void Init()
	{
		base.Init();
		m_param.Init();
		// HP is at least 1, so an object whose row holds 0 still starts alive; IsLive tests hp >
		// 0.
		m_param.hp = Mathf.Max(1, m_sv_obj_data.hp);
		m_param.max_hp = m_param.hp;
		m_param.atk = m_sv_obj_data.atk;
		m_weapon_timer = 0.0f;
	}

	public override void Exec()
	{
		if (!IsLive()) return;
		base.Exec();
		ExecWeapon();
	}

	/// <summary>Every attack_frame frames the weapon fires at the nearest enemy within search_range_out.</summary>
	void ExecWeapon()
	{
		if (m_weapon_attack_data == null || BtlMain.GetBtlMain().m_mode != BATTLE_MODE.BATTLE) return;
		m_weapon_timer += BtlDef.FRAME_TIME;
		// Seconds times the frame rate gives frames. For example, with attack_frame 60 at 30
		// frames a second, it fires once 2 seconds have built up.
		if (m_weapon_timer * BtlDef.EXCEL_FRAME_RATE < m_weapon_data.attack_frame) return;
		BtlObject tgt = SearchWeaponTarget();
		// Without a target the timer keeps its value, so the weapon fires on the first frame a
		// target appears.
		if (tgt == null) return;
		m_weapon_timer = 0.0f;
		// The yaw comes from atan2(dx, dz), measured from +z toward +x and turned into degrees.
		float rot_y = BtlFunc.BtlATan2(tgt.GetPosition().x - GetPosition().x, tgt.GetPosition().z - GetPosition().z) * Mathf.Rad2Deg;
		// The first fly id of the attack is used, or 0 when the attack lists none.
		int fly_id = (m_weapon_attack_data.fly != null && m_weapon_attack_data.fly.Length > 0) ? m_weapon_attack_data.fly[0] : 0;
		BtlMain.GetBtlMain().m_fly_manager.SetFlyObject(m_pl_idx, this, GetAliveAssignHero(), m_weapon_attack_data, -1, fly_id, GetPosition(), rot_y, IsNoTimeStop(), tgt);
	}

	BtlObject SearchWeaponTarget()
	{
		BtlObject best = null;
		// Squared distances are compared, so no square root is needed. A target exactly at the
		// range still counts, and among equal distances the later object wins because of <=.
		float best_dist = m_weapon_data.search_range_out * m_weapon_data.search_range_out;
		foreach (BtlObject obj in BtlTargetSearch.GetBtlObjectAll())
		{
			// An object counts as an enemy when its player index differs and it is alive.
			if (obj == null || obj.m_pl_idx == m_pl_idx || !obj.IsLive()) continue;
			float dist = (obj.GetPosition() - GetPosition()).sqrMagnitude;
			if (dist <= best_dist)
			{
				best_dist = dist;
				best = obj;
			}
		}
		return best;
	}

	/// <summary>A ram: a ship object that attacks with no weapon (the ship's bow hitting another ship).</summary>
	public static bool IsRam(BtlObject obj)
	{
		ShipObject ship_obj = obj as ShipObject;
		return ship_obj != null && ship_obj.m_cl_ship_obj_data.ship_obj_type == SHIP_OBJ_TYPE.ATTACK && ship_obj.m_cl_ship_obj_data.weapon_id <= 0;
	}

	/// <summary>The live hero of this ship who works its cannons.</summary>
	public CharaHero GetAliveAssignHero()
	{
		if (m_my_player == null || m_my_player.m_hero == null) return null;
		foreach (CharaHero hero in m_my_player.m_hero)
		{
			// The first matching hero in array order is returned.
			if (hero != null && hero.m_my_ship_idx == m_my_ship_idx && hero.IsLive() && hero.m_cannoneer_mode) return hero;
		}
		return null;
	}

	public bool CheckWeaponSkill(int idx)
	{
		return IsLive() && m_owner.GetShipObjectWeaponSkill(idx) != null;
	}

	public ShipObjectWeaponSkillPsv GetShipObjectWeaponSkillPsv(int idx)
	{
		int[] ids = m_cl_ship_obj_data.psv_skill_weapon_id;
		// Returns null for an index out of range or an UID_NON entry.
		if (ids == null || idx < 0 || idx >= ids.Length || ids[idx] == CLConst.UID_NON) return null;
		return new ShipObjectWeaponSkillPsv(this, DataTableManager.GetData<ShipObjectWeaponData>(ids[idx]));
	}

	/// <summary>The object breaks with its sinking ship: the battle UI takes what it held (ammo, treasure).</summary>
	public void SetDeadForce()
	{
		m_param.hp = 0;
		m_param.shield_hp = 0;
		BtlUI.Instance.OnShipObjBroken(this);
	}

	public override Vector3 GetPosition() { return transform.position; }
	public override Quaternion GetRotation() { return transform.rotation; }
	public override float GetRadius() { return m_radius; }
	public override float GetHeight() { return m_height; }
	public override bool IsLive() { return m_param.hp > 0; }
	public override int GetEffectPlayStockMax() { return BtlDef.EFF_STOCK_CHARA_MAX; }
	public override float GetHP() { return m_param.hp; }
	public override float GetHPShield() { return m_param.shield_hp; }
	public override float GetMaxHP() { return m_param.max_hp; }
	public override int GetID() { return m_sv_obj_data.obj_id; }
	public override Vector3 GetTargetCursorPos() { return GetPosition() + Vector3.up * m_height; }

	public override void CalcAttackParam()
	{
		m_attack_param.power = m_param.atk * BtlDef.SIM_PARAM_CHANGE_RATE;
	}

	public override void SetDispSpriteBaseData(ref SpriteDispStock sprite_stock, BTL_SPRITE sprite_id)
	{
		sprite_stock.sprite_id = sprite_id;
		sprite_stock.offset_pos = Vector3.up * m_height;
	}

	/// <summary>Passive skills that raise HP raise the object's max HP and HP by the same rate.</summary>
	public override void ApplyPassiveEffect_HP()
	{
		float rate = m_passive_param.add_hp_rate;
		// A rate of 0 or below, or exactly 1, changes nothing. For example, rate 1.2 turns max HP
		// 1000 into 1200 and HP 500 into 600, truncated to int.
		if (rate <= 0.0f || rate == 1.0f) return;
		m_param.max_hp = (int)(m_param.max_hp * rate);
		m_param.hp = (int)(m_param.hp * rate);
	}

	public override void Damage(BtlObject atk_object, ATK_TYPE atk_type, AttackData attack_data, AttackHitData hit_data, FlyObject fly_object, AttackParam attack_param, PassiveParam passive_param, float huki_rot_y)
	{
		if (!IsLive() || IsMuteki()) return;
		// Hits outside battle mode deal nothing.
		if (BtlMain.GetBtlMain().m_mode != BATTLE_MODE.BATTLE) return;

		bool critical = false;
		float damage = BtlFunc.CalcDamagePoint(out critical, atk_object, this, hit_data, fly_object);
		// The HP before the hit is kept, so ChangeHP gets only the HP actually lost after the
		// shield. AddAttackDamage gets the full computed damage instead.
		int old_hp = m_param.hp;
		SetHPDamage(ref m_param.hp, ref m_param.shield_hp, m_param.max_hp, (int)damage, atk_object.IsLimitOverDamage());
		BtlMain.GetBtlMain().m_game_param.AddAttackDamage(atk_object, (int)damage);
		BtlMain.GetBtlMain().m_game_param.ChangeHP(m_pl_idx, -(old_hp - m_param.hp));
		if (eventDamaged != null) eventDamaged(this, damage, GetDamageLabelType(atk_object, this, BtlFunc.GetPlayerType(m_pl_idx), damage, 0.0f, 0.0f, critical), m_height);
		// Death handling runs once, because a later Damage call returns early once IsLive is
		// false.
		if (m_param.hp <= 0)
		{
			atk_object.Defeat(this, hit_data, fly_object != null ? fly_object.m_motion_uniq : -1);
			if (eventDead != null) eventDead();
			BtlUI.Instance.OnShipObjBroken(this);
		}
	}
}
