using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A hero in battle: a unit of the user's (or the enemy's) hero data on a ship, with its skills
/// (CharaSkillController), its weapons and its awakened form.
/// </summary>
public class CharaHero : CharaBase
{
	public const string MOTION_SET_PATH = "Assets/Resources/Prefabs/Chara/Motion/";
	public const string BUKI_MDL_PATH = "Assets/Resources/Prefabs/Chara/Buki/";
	public const string NO_BUKI = "none";

	public SvUserHeroData m_user_hero_data;
	public long m_user_hero_id;
	public ClHeroData m_cl_hero_data;
	public SvHeroData m_sv_hero_data;
	public bool m_awaken;
	public CharaSkillController m_skill_controller;
	public AttackData m_counter_attack_data;
	public int m_team_slot;

	/// <summary>
	/// Loads the hero of one user hero row onto ship ship_idx of player pl_idx.
	/// </summary>
	public void LoadHero(BtlPlayer my_player, BtlPlayer en_player, SvUserHeroData hero_data, int pl_idx, int ship_idx, int idx, int team_slot)
	{
		m_user_hero_data = hero_data;
		m_user_hero_id = hero_data.user_hero_id;
		m_team_slot = team_slot;
		m_cl_hero_data = DataTableManager.GetData<ClHeroData>(hero_data.hero_id);
		m_sv_hero_data = GetSvHeroData(hero_data.hero_id);
		m_awaken = IsAwokenHero(hero_data);

		GameObject common = new GameObject("CommonAnimation");
		common.transform.parent = transform;
		common.AddComponent<Animation>();	// the damage motions every unit shares are played on it

		base.Load(my_player, en_player, hero_data.hero_id, m_cl_hero_data.unit_type_id, m_cl_hero_data.unit_type_id, pl_idx, ship_idx, idx);
		SetMotionSet(m_cl_unit_type_data, m_model_base.m_mdl);
		m_name = HeroUtil.GetName(hero_data.hero_id);

		SkillOneData[] skills = (m_sv_hero_data != null && m_sv_hero_data.skill_data != null) ? m_sv_hero_data.skill_data : new SkillOneData[0];
		SkillOneData[] slots = new SkillOneData[CharaSkillController.TOKUSEI_SKILL_IDX];
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i] = (i < skills.Length && skills[i] != null) ? skills[i] : new SkillOneData();
		}
		SkillOneData tokusei = (m_sv_hero_data != null && m_sv_hero_data.tokusei_data != null) ? m_sv_hero_data.tokusei_data : new SkillOneData();
		int[] job_skills = new int[0];
		if (hero_data.job_level > 0 && m_sv_hero_data != null && m_sv_hero_data.job_change_skills != null && m_sv_hero_data.job_change_skills.Length > 2)
		{
			job_skills = new int[] { m_sv_hero_data.job_change_skills[2] };
		}
		m_skill_controller = new CharaSkillController();
		m_skill_controller.Load(this, slots, tokusei, job_skills);
	}

	public override string GetMdlName(int pl_idx)
	{
		return m_cl_hero_data.mdl_name;
	}

	public override bool IsHero()
	{
		return true;
	}

	public override void Init()
	{
		base.Init();
		m_counter_attack_data = null;
		m_skill_controller.Init();
	}

	public override void Exec()
	{
		base.Exec();
		if (IsLive()) m_skill_controller.Exec();
	}

	/// <summary>A skill asked for is the next attack's motion; that motion's start ends the request and the skill reloads.</summary>
	public override void SetNormalAttackMotion()
	{
		BTL_MOTION motion = BTL_MOTION.NONE;
		if (m_skill_controller.IsRequestMotion(ref motion)) SetNextMotion(motion, true);
		else base.SetNormalAttackMotion();
	}

	public override BTL_MOTION ChangeMotionBefore(BTL_MOTION motion_id)
	{
		if (m_skill_controller != null && m_skill_controller.IsResetSkill(motion_id)) m_skill_controller.ResetSkill();
		return base.ChangeMotionBefore(motion_id);
	}

	/// <summary>The battle parameters of the hero: the user's hero row.</summary>
	public BtlUnitOneData CreateUnitData()
	{
		BtlUnitOneData data = new BtlUnitOneData();
		data.lv = m_user_hero_data.level;
		data.hp = m_user_hero_data.hp;
		data.atk = m_user_hero_data.atk;
		data.ship_atk_power = m_user_hero_data.cannon_skill;
		data.ship_atk_speed = m_user_hero_data.cannon_interval;
		return data;
	}

	/// <summary>The active skill can be used now: the hero lives, the skill is charged and it has a target.</summary>
	public bool IsSkillConditionOK()
	{
		return IsLive() && m_skill_controller.IsSkillReady() && m_skill_controller.CheckSkillTarget() == CharaSkillController.CHECK_SKILL_TARGET_TYPE.OK;
	}

	/// <summary>
	/// Auto mode: the hero uses its active skill as soon as it can. A hero of the player's taps it
	/// as the player does (the tap is recorded for the replay); the other side's uses it at once.
	/// </summary>
	public override void ExecSkillAuto()
	{
		if (!IsSkillConditionOK()) return;
		if (BtlFunc.IsPlayer(m_pl_idx))
		{
			BtlUI.Instance.touchOperator.TapChara(this, false);
		}
		else
		{
			m_skill_controller.SetSkillReq();
		}
	}

	public static SvHeroData GetSvHeroData(int hero_id)
	{
		Dictionary<int, SvHeroData> list = BaseDataManager.GetBaseData().heroList;
		SvHeroData data;
		return (list != null && list.TryGetValue(hero_id, out data)) ? data : null;
	}

	/// <summary>The hero is in its awakened form (the awakening type it uses).</summary>
	public static bool IsAwokenHero(SvUserHeroData hero_data)
	{
		return HeroUtil.IsAwoken((HeroAwakeningTypeDef)hero_data.awakening_type);
	}

	public static string GetMotionSetPath(ClUnitTypeData unit_type_data)
	{
		return MOTION_SET_PATH + "motion_" + unit_type_data.unit_type.ToString().ToLower() + ".prefab";
	}

	/// <summary>The weapon model in a hand; the job level picks the weapon (job 0 the base one).</summary>
	public static string GetBukiMdlPath(ClHeroData hero_data, BUKI_TYPE buki_type, int job_level)
	{
		string id = (buki_type == BUKI_TYPE.RIGHT) ? hero_data.buki_r_mdl_id : hero_data.buki_l_mdl_id;
		if (string.IsNullOrEmpty(id) || id == NO_BUKI) return null;
		return BUKI_MDL_PATH + id + ((job_level > 0) ? "_" + job_level : string.Empty) + ".prefab";
	}

	/// <summary>What a hero needs loaded for battle: model, motions and weapons.</summary>
	public static List<string> GetAssetPathAll(ClHeroData hero_data, ClUnitTypeData unit_type_data, int pl_idx, bool awaken)
	{
		List<string> path_all = new List<string>();
		path_all.Add(BtlDef.CHARA_MDL_PATH + hero_data.mdl_name + (awaken ? "_awake" : string.Empty) + ".prefab");
		path_all.Add(GetMotionSetPath(unit_type_data));
		foreach (BUKI_TYPE buki in new BUKI_TYPE[] { BUKI_TYPE.RIGHT, BUKI_TYPE.LEFT })
		{
			string path = GetBukiMdlPath(hero_data, buki, 0);
			if (path != null) path_all.Add(path);
		}
		return path_all;
	}

	/// <summary>Gives a model the motions of its unit type (the clips of the motion set).</summary>
	public static void SetMotionSet(ClUnitTypeData unit_type_data, GameObject mdl)
	{
		GameObject motion_set = ResourceLoader.Load(GetMotionSetPath(unit_type_data)) as GameObject;
		if (motion_set == null || mdl == null) return;
		Animation src = motion_set.GetComponent<Animation>();
		if (src == null) return;
		Animation dst = mdl.GetComponent<Animation>();
		if (dst == null) dst = mdl.AddComponent<Animation>();
		foreach (AnimationState state in src)
		{
			dst.AddClip(state.clip, state.name);
		}
	}
}
