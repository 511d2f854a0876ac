using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One side of a battle (0: the player, 1: the enemy): its ships, the heroes on them, its fleet
/// movement, its attack/defence role and its auto mode.
/// </summary>
public class BtlPlayer
{
	public int m_index;
	public AD_TYPE m_ad;
	public BtlStartPlayerData m_start_data;
	public Ship[] m_ship = new Ship[0];
	public int m_mother_ship_index;
	public CharaHero[] m_hero = new CharaHero[0];
	public CharaBase[] m_soldier = new CharaBase[0];
	public int m_soldier_count;
	public bool m_ai_stop;
	public bool m_auto_mode;
	public int m_fight_ship_idx = -1;
	public BtlShipManager m_ship_manager;
	bool m_playing_intro;

	public BtlPlayer(int index)
	{
		m_index = index;
	}

	BtlPlayer GetOpponent()
	{
		return BtlMain.GetBtlMain().GetBtlPlayer(1 - m_index);
	}

	/// <summary>
	/// Builds the side's ships (each with its objects) and the heroes on them.
	/// </summary>
	public void Load(BtlStartPlayerData start_data)
	{
		m_start_data = start_data;
		m_ad = start_data.hero_ad_type;
		BtlMain main = BtlMain.GetBtlMain();
		BtlPlayer en_player = GetOpponent();
		Transform world = (main.m_btl_world != null) ? main.m_btl_world.transform : null;

		List<Ship> ships = new List<Ship>();
		List<CharaHero> heroes = new List<CharaHero>();
		m_mother_ship_index = Mathf.Clamp(start_data.active_ship_idx, 0, Mathf.Max(0, start_data.ship_data.Length - 1));
		for (int sidx = 0; sidx < start_data.ship_data.Length; sidx++)
		{
			BtlStartShipData ship_data = start_data.ship_data[sidx];
			GameObject go = new GameObject("Ship_" + m_index + "_" + sidx);
			go.transform.parent = world;
			go.transform.position = start_data.init_pos + ship_data.initial_pos_offset;
			go.transform.rotation = Quaternion.Euler(0.0f, start_data.init_dir, 0.0f);
			Ship ship = ShipUtil.IsMonster(ship_data.ship_all_data.ship_id) ? go.AddComponent<Monster>() : go.AddComponent<Ship>();
			ship.Load(this, en_player, m_index, sidx, ship_data);
			ships.Add(ship);
			if (ShipUtil.IsMotherShip(ship.m_ship_id)) m_mother_ship_index = sidx;

			SvSoldierTeamObj[] soldiers = ship_data.ship_all_data.soldiers;
			if (soldiers == null) continue;
			for (int tidx = 0; tidx < soldiers.Length; tidx++)
			{
				if (soldiers[tidx] == null || soldiers[tidx].hero == null) continue;
				GameObject hgo = new GameObject("Hero_" + m_index + "_" + heroes.Count);
				hgo.transform.parent = go.transform;
				CharaHero hero = hgo.AddComponent<CharaHero>();
				hero.LoadHero(this, en_player, soldiers[tidx].hero, m_index, sidx, heroes.Count, tidx);
				heroes.Add(hero);
			}
		}
		m_ship = ships.ToArray();
		m_hero = heroes.ToArray();
		m_soldier = heroes.ToArray();
		m_soldier_count = m_soldier.Length;
		m_ship_manager = new BtlShipManager(this);
	}

	public int GetTotalBtlObjectCount()
	{
		int count = m_soldier_count;
		foreach (Ship ship in m_ship) count += ship.GetShipObject().Length;
		return count;
	}

	/// <summary>Every ship and hero is put at its start state; heroes stand on their ship's deck.</summary>
	public void Init()
	{
		m_ai_stop = false;
		m_auto_mode = false;
		m_fight_ship_idx = -1;
		m_playing_intro = true;
		foreach (Ship ship in m_ship) ship.Init();
		for (int i = 0; i < m_soldier_count; i++)
		{
			CharaHero hero = m_soldier[i] as CharaHero;
			hero.Init();
			Ship ship = m_ship[hero.m_my_ship_idx];
			CharaBaseSetupData setup = new CharaBaseSetupData();
			int cell = Mathf.Min(hero.m_team_slot * 2 + 1, ship.Grid.ShipCells.Length - 1);
			setup.pos = ship.Grid.GetCellCenter(cell);
			setup.def_pos = setup.pos;
			setup.ship_pl_idx = m_index;
			setup.ship_idx = hero.m_my_ship_idx;
			setup.parent = ship.transform;
			setup.mast_idx = -1;
			setup.mast_yard_idx = -1;
			setup.node_idx = -1;
			setup.team_idx = hero.m_team_slot;
			setup.remain_hp_rate = 1.0f;
			setup.unit_data = hero.CreateUnitData();
			setup.rot_y = ship.transform.eulerAngles.y;
			setup.item_drop = false;
			hero.Setup(setup);
		}
		m_ship_manager.Init();
	}

	/// <summary>Back to the start state for the next round (the objects stay as they are).</summary>
	public void Reset()
	{
		m_ai_stop = false;
		m_fight_ship_idx = -1;
		m_ship_manager.Init();
	}

	public void SetPassiveSkill()
	{
		foreach (CharaHero hero in m_hero) hero.m_skill_controller.SetPassiveSkillAll();
	}

	public void SetHeroParam()
	{
		foreach (CharaHero hero in m_hero) hero.CalcAttackParam();
	}

	public void ApplyPassiveEffect_HP()
	{
		for (int i = 0; i < m_soldier_count; i++) m_soldier[i].ApplyPassiveEffect_HP();
		foreach (Ship ship in m_ship)
		{
			foreach (ShipObject obj in ship.GetShipObject()) obj.ApplyPassiveEffect_HP();
		}
	}

	/// <summary>
	/// An expedition keeps HP over its battles: the saved per-mille HP of the heroes and the
	/// saved facility HP of the ships are put back.
	/// </summary>
	public void ApplyExpeditionData()
	{
		BtlStartData start = BtlMain.GetBtlMain().m_start_data;
		Dictionary<long, SvSaveShip> save_ship = BtlFunc.IsPlayer(m_index) ? start.save_my_ship : start.save_enemy_ship;
		Dictionary<long, SvSaveHero> save_hero = BtlFunc.IsPlayer(m_index) ? start.save_my_hero : start.save_enemy_hero;
		if (save_hero != null)
		{
			foreach (CharaHero hero in m_hero)
			{
				SvSaveHero saved;
				if (!save_hero.TryGetValue(hero.m_user_hero_id, out saved)) continue;
				hero.m_param.hp = (int)((long)hero.m_param.max_hp * saved.hp / 1000);
				if (saved.hp > 0 && hero.m_param.hp <= 0) hero.m_param.hp = 1;
				hero.m_skill_controller.SetSkillTimer(saved.skill / 1000.0f, saved.skill_wait / 1000.0f, false);
				if (hero.m_param.hp <= 0) hero.ForceDead();
			}
		}
		if (save_ship != null)
		{
			foreach (Ship ship in m_ship)
			{
				SvSaveShip saved;
				if (ship.m_ship_all_data == null || !save_ship.TryGetValue(ship.m_ship_all_data.key, out saved)) continue;
				int basic = 0;
				foreach (ShipObject obj in ship.GetShipObject())
				{
					if (obj.IsBasicFacility && saved.basic_facility_hp != null && basic < saved.basic_facility_hp.Length)
					{
						obj.m_param.hp = Mathf.Min(obj.m_param.max_hp, saved.basic_facility_hp[basic++]);
					}
				}
			}
		}
	}

	/// <summary>Heroes whose ship has already sunk fall into the sea.</summary>
	public void SetMyShipDeadCondition()
	{
		for (int i = 0; i < m_soldier_count; i++) m_soldier[i].SetMyShipDeadCondition();
	}

	public bool IsPlayingIntro()
	{
		return m_playing_intro && !m_ship_manager.IsArrived();
	}

	public void EndIntro()
	{
		m_playing_intro = false;
	}

	public void BattleStart()
	{
		m_ai_stop = false;
		m_ship_manager.BattleStart();
	}

	/// <summary>Player 0 starts the battle in the auto mode saved by the option.</summary>
	public void BattleStartMode()
	{
		BtlMain main = BtlMain.GetBtlMain();
		SetAutoMode(main.m_auto_mode != AUTO_MODE.OFF);
	}

	/// <summary>Every hero leaves its position and attacks.</summary>
	public void AllAttack()
	{
		for (int i = 0; i < m_soldier_count; i++)
		{
			if (m_soldier[i].IsLive()) m_soldier[i].SetFight();
		}
	}

	public void SetAutoMode(bool auto_mode)
	{
		m_auto_mode = auto_mode;
	}

	/// <summary>In auto mode the heroes use their skills by themselves.</summary>
	public void ExecAuto()
	{
		if (!m_auto_mode || m_ai_stop) return;
		for (int i = 0; i < m_soldier_count; i++)
		{
			m_soldier[i].ExecAuto();
		}
	}

	public void Exec()
	{
		foreach (Ship ship in m_ship) ship.Exec();
		for (int i = 0; i < m_soldier_count; i++) m_soldier[i].Exec();
		m_ship_manager.Exec();
	}

	public void LateExec()
	{
		foreach (Ship ship in m_ship) ship.LateExec();
		for (int i = 0; i < m_soldier_count; i++) m_soldier[i].LateExec();
	}

	/// <summary>The enemy's units fight on this ship.</summary>
	public void SetFightShip(int ship_idx)
	{
		m_fight_ship_idx = ship_idx;
	}

	/// <summary>Between the rounds of a chain battle the live heroes recover their HP.</summary>
	public void SetChainKaihuku()
	{
		for (int i = 0; i < m_soldier_count; i++)
		{
			CharaBase chara = m_soldier[i];
			if (chara.IsLive()) chara.m_param.hp = chara.m_param.max_hp;
		}
	}

	public int CalcLiveHeroCount()
	{
		int count = 0;
		foreach (CharaHero hero in m_hero)
		{
			if (hero.IsLive()) count++;
		}
		return count;
	}

	public int CalcLiveShipCount()
	{
		int count = 0;
		foreach (Ship ship in m_ship)
		{
			if (ship.IsLive()) count++;
		}
		return count;
	}

	/// <summary>The gold and food that can be plundered from this side's ships.</summary>
	public int[] CalcMaxReource()
	{
		int[] res = new int[System.Enum.GetValues(typeof(RESOURCE_TYPE)).Length];
		foreach (Ship ship in m_ship)
		{
			if (ship.m_ship_all_data == null) continue;
			res[(int)RESOURCE_TYPE.GOLD] += ship.m_ship_all_data.plunder_gold;
			res[(int)RESOURCE_TYPE.FOOD] += ship.m_ship_all_data.plunder_food;
		}
		return res;
	}

	public int GetFightingPower()
	{
		List<SvShipAllData> ships = new List<SvShipAllData>();
		foreach (Ship ship in m_ship)
		{
			if (ship.m_ship_all_data != null) ships.Add(ship.m_ship_all_data);
		}
		return FightingPower.CalcFightingPowerShipAll(ships.ToArray());
	}
}
