using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A ship in battle: its objects (cannons, towers, the bridge...) are the BtlObjects that are
/// attacked; the ship sinks when its basic facility (the first base object) is destroyed. It
/// moves through its ShipMoveController and fires its skill weapons for its heroes.
/// </summary>
public class Ship : ShipBase
{
	public static bool USE_RIGIDBODY { get { return BtlDef.TEST_USE_RIGIDBODY == 1; } }

	public BtlPlayer m_my_player;
	public int m_pl_idx;
	public int m_index;
	public bool m_is_dead;

	public ShipMoveController m_move_controller;
	ShipObject[] m_ship_object = new ShipObject[0];
	ShipObjectWeaponSkill[] m_weapon_skill = new ShipObjectWeaponSkill[0];
	ShipCannonManager m_cannon_manager;
	Transform m_mdl_node;
	Vector3 m_keep_pos;

	public System.Action<Vector3> eventMoveStart;
	public System.Action eventStoped;

	/// <summary>
	/// Builds the ship of one start data entry: master rows, model node, objects and skill weapons.
	/// </summary>
	public virtual void Load(BtlPlayer my_player, BtlPlayer en_player, int pl_idx, int ship_idx, BtlStartShipData ship_data)
	{
		m_my_player = my_player;
		m_pl_idx = pl_idx;
		m_index = ship_idx;
		m_ship_all_data = ship_data.ship_all_data;
		m_ship_id = m_ship_all_data.ship_id;
		m_cl_ship_data = DataTableManager.GetData<ClShipData>(m_ship_id);
		m_cl_level_data = DataTableManager.GetLevelData<ClShipLevelData>(m_ship_id, m_ship_all_data.level);
		m_sv_ship_data = BaseDataManager.GetSvShipData(m_ship_id);
		name = string.IsNullOrEmpty(ship_data.name) ? "Ship" + ship_idx : ship_data.name;

		GameObject mdl = new GameObject("mdl");
		mdl.transform.parent = transform;
		m_mdl_node = mdl.transform;

		List<ShipObject> objs = new List<ShipObject>();
		if (m_ship_all_data.objdata != null)
		{
			for (int i = 0; i < m_ship_all_data.objdata.Length; i++)
			{
				GameObject go = new GameObject("obj" + i);
				go.transform.parent = transform;
				ShipObject obj = go.AddComponent<ShipObject>();
				obj.Load(this, my_player, en_player, pl_idx, ship_idx, i, m_ship_all_data.objdata[i]);
				objs.Add(obj);
			}
		}
		m_ship_object = objs.ToArray();

		List<ShipObjectWeaponSkill> skills = new List<ShipObjectWeaponSkill>();
		if (m_cl_level_data != null && m_cl_level_data.cannon != null)
		{
			foreach (int weapon_id in m_cl_level_data.cannon)
			{
				skills.Add(new ShipObjectWeaponSkill(this, DataTableManager.GetData<ShipObjectWeaponData>(weapon_id)));
			}
		}
		m_weapon_skill = skills.ToArray();
		m_cannon_manager = new ShipCannonManager(m_weapon_skill.Length * ShipCannonManager.SHOT_PER_CANNON);

		m_move_controller = USE_RIGIDBODY ? (ShipMoveController)gameObject.AddComponent<ShipMoveController_RigidBody>() : gameObject.AddComponent<ShipMoveController_Transform>();
		m_move_controller.Load();
		m_move_controller.eventStoped += () => { m_keep_pos = transform.position; if (eventStoped != null) eventStoped(); };
	}

	public virtual void Init()
	{
		m_is_dead = false;
		m_move_controller.Init();
		if (m_sv_ship_data != null) m_move_controller.SetAccelration(m_sv_ship_data.speed);
		m_keep_pos = transform.position;
		foreach (ShipObject obj in m_ship_object) obj.Init();
	}

	public virtual void Exec()
	{
		if (m_is_dead) return;
		// a ship that is not sailing anywhere holds its place
		if (m_move_controller.IsMove) m_move_controller.Exec(); else m_move_controller.KeepPos(m_keep_pos);
		foreach (ShipObject obj in m_ship_object) obj.Exec();
		if (!IsLive()) ForceDead();
	}

	public virtual void LateExec()
	{
		foreach (ShipObject obj in m_ship_object) obj.LateExec();
	}

	public ShipObject[] GetShipObject()
	{
		return m_ship_object;
	}

	/// <summary>The basic facility: the ship's first object; the ship stands while it does.</summary>
	public BtlObject GetBasicFacility()
	{
		return (m_ship_object.Length > 0) ? m_ship_object[0] : null;
	}

	public BtlObject GetBasicFacilityObject()
	{
		BtlObject obj = GetBasicFacility();
		return (obj != null && obj.IsLive()) ? obj : null;
	}

	/// <summary>The basic facility while it can be targeted (alive and not invincible).</summary>
	public BtlObject GetIsBasicFacilityTarget()
	{
		BtlObject obj = GetBasicFacilityObject();
		return (obj != null && !obj.IsMuteki()) ? obj : null;
	}

	public bool IsLive()
	{
		if (m_is_dead) return false;
		BtlObject basic = GetBasicFacility();
		return basic == null || basic.IsLive();
	}

	/// <summary>Sinks the ship at once: every object that still stands is destroyed.</summary>
	public void ForceDead()
	{
		foreach (ShipObject obj in m_ship_object)
		{
			if (obj.IsLive()) obj.SetDeadForce();
		}
		m_is_dead = true;
		m_move_controller.Stop();
	}

	public float GetHP()
	{
		float hp = 0;
		foreach (ShipObject obj in m_ship_object) hp += obj.GetHP();
		return hp;
	}

	public float GetMaxHP()
	{
		float hp = 0;
		foreach (ShipObject obj in m_ship_object) hp += obj.GetMaxHP();
		return hp;
	}

	public ShipObjectWeaponSkill GetShipObjectWeaponSkill(int idx)
	{
		return (idx >= 0 && idx < m_weapon_skill.Length) ? m_weapon_skill[idx] : null;
	}

	/// <summary>A hero's active skill fires one of the ship's skill weapons.</summary>
	public void SetSkillAttack(CharaHero hero, int idx, bool no_time_stop)
	{
		ShipObjectWeaponSkill weapon = GetShipObjectWeaponSkill(idx);
		if (weapon != null)
		{
			weapon.Fire(hero, no_time_stop);
		}
	}

	public ShipCannonManager GetShipCannonManager()
	{
		return m_cannon_manager;
	}

	public Transform GetMdlNode()
	{
		return m_mdl_node;
	}

	public Vector3 GetShipPosition()
	{
		return transform.position;
	}

	/// <summary>The bow: half the deck length ahead of the centre (the model's forward is its local right).</summary>
	public Vector3 GetHeadPosition()
	{
		return transform.position + transform.right * (Grid.m_length * BtlDef.CELL_SIZE * 0.5f);
	}

	public bool IsAtkForward(Vector3 dir)
	{
		return Vector3.Dot(transform.right, dir) > 0.0f;
	}

	public void MoveToTarget(Vector3 pos)
	{
		m_move_controller.MoveToTarget(pos);
		if (eventMoveStart != null) eventMoveStart(pos);
	}

	public bool IsStop()
	{
		return m_move_controller.IsStop;
	}

	public bool IsFort()
	{
		return ShipUtil.IsFort(m_ship_id);
	}

	public bool IsMonster()
	{
		return ShipUtil.IsMonster(m_ship_id);
	}

	public bool IsMonsterShip()
	{
		return IsMonster();
	}

	public bool IsShip()
	{
		return !IsFort() && !IsMonster();
	}

	public int GetColorType()
	{
		return (m_sv_ship_data != null) ? m_sv_ship_data.color : 0;
	}
}
