using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays a list of animations on the battle's own clock: while the flag is on they advance one
/// battle frame (times the game speed) each Exec, while it is off they hold. The battle's ship
/// animations are frozen at speed 0 and advanced only this way (no-state-speed); the UI's
/// animations are collected so that they go on while the battle is stopped.
/// </summary>
public class AnimationTimeScale : MonoBehaviour
{
	public List<Animation> m_anim_list = new List<Animation>();
	bool m_flag;
	bool m_no_state_speed;

	public void SetFlag(bool flag)
	{
		m_flag = flag;
	}

	/// <summary>The states are advanced by time alone (their speed stays 0).</summary>
	public void SetNoStateSpeed(bool no_state_speed)
	{
		m_no_state_speed = no_state_speed;
	}

	/// <summary>Collects the animations under this object.</summary>
	public void CalcAnimationList()
	{
		m_anim_list.Clear();
		m_anim_list.AddRange(GetComponentsInChildren<Animation>(true));
	}

	public void Exec()
	{
		if (!m_flag) return;
		float dt = BtlDef.FRAME_TIME * BtlDef.GAME_SPEED;
		m_anim_list.RemoveAll(a => a == null);
		foreach (Animation anim in m_anim_list)
		{
			foreach (AnimationState state in anim)
			{
				if (m_no_state_speed)
				{
					state.time += dt;
				}
				else
				{
					state.speed = BtlDef.GAME_SPEED;
				}
			}
		}
	}
}
