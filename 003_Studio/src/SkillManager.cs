using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The skill stop of the battle: while the battle is stopped for a hero's active skill, the
/// objects, animations and camera objects of that skill keep running (the rest waits); the hero
/// whose skill stopped the battle can be tapped to fire it.
/// </summary>
public class SkillManager : MonoBehaviour
{
	public CharaHero m_stop_skill_hero;
	public bool m_no_time_stop_hit;

	List<BtlObject> m_no_stop_objects = new List<BtlObject>();
	List<Animation> m_skill_animations = new List<Animation>();
	List<GameObject> m_skill_camera_objects = new List<GameObject>();
	List<BtlObject> m_skill_tgt_objects = new List<BtlObject>();

	public void Load()
	{
		Init();
	}

	public void Init()
	{
		m_stop_skill_hero = null;
		m_no_time_stop_hit = false;
		m_no_stop_objects.Clear();
		m_skill_animations.Clear();
		ClearSkillObject();
		ClearSkillTgtObject();
	}

	/// <summary>
	/// When the battle stops, the player's first hero whose skill is ready is the one the stop is
	/// for; when it goes on again, nobody is.
	/// </summary>
	public void CalcStopRequest()
	{
		BtlMain main = BtlMain.GetBtlMain();
		m_stop_skill_hero = null;
		if (main.m_stop_mode != STOP_MODE.STOP)
		{
			ReleaseNoStop();
			return;
		}
		foreach (CharaHero hero in main.GetBtlPlayer(PLAYER_TYPE.PLAYER).m_hero)
		{
			if (hero.IsLive() && hero.m_skill_controller.IsSkillReady())
			{
				m_stop_skill_hero = hero;
				return;
			}
		}
	}

	void ReleaseNoStop()
	{
		foreach (BtlObject obj in m_no_stop_objects)
		{
			if (obj != null) obj.m_no_time_stop_type = NO_TIME_STOP_TYPE.NONE;
		}
		m_no_stop_objects.Clear();
		m_skill_animations.Clear();
		m_no_time_stop_hit = false;
	}

	/// <summary>A hero may not turn while the battle is stopped, unless it is one of the skill's objects.</summary>
	public bool CheckStopSkillCharacter(CharaHero hero)
	{
		BtlMain main = BtlMain.GetBtlMain();
		return main.m_stop_mode == STOP_MODE.STOP && !m_no_stop_objects.Contains(hero);
	}

	public void AddNoStopTimeObject(BtlObject obj, NO_TIME_STOP_TYPE type)
	{
		obj.m_no_time_stop_type = type;
		if (!m_no_stop_objects.Contains(obj)) m_no_stop_objects.Add(obj);
	}

	public void AddSkillAnimation(Animation anim)
	{
		if (anim != null && !m_skill_animations.Contains(anim)) m_skill_animations.Add(anim);
	}

	public void AddSkillCameraObject(GameObject obj)
	{
		if (obj != null && !m_skill_camera_objects.Contains(obj)) m_skill_camera_objects.Add(obj);
	}

	public void AddSkillTgtBtlObject(BtlObject obj)
	{
		if (obj != null && !m_skill_tgt_objects.Contains(obj)) m_skill_tgt_objects.Add(obj);
	}

	public void ClearSkillObject()
	{
		m_skill_camera_objects.Clear();
	}

	public void ClearSkillTgtObject()
	{
		m_skill_tgt_objects.Clear();
	}

	public void SetNoTimeStopHit()
	{
		m_no_time_stop_hit = true;
	}

	/// <summary>The animations of the skill play on at normal speed during the stop.</summary>
	public void Exec()
	{
		m_skill_animations.RemoveAll(a => a == null);
		foreach (Animation anim in m_skill_animations)
		{
			foreach (AnimationState state in anim)
			{
				state.speed = BtlDef.GAME_SPEED;
			}
		}
	}

	/// <summary>Targets that died leave the skill camera.</summary>
	public void ExecCamera()
	{
		m_skill_tgt_objects.RemoveAll(o => o == null || !o.IsLive());
	}
}
