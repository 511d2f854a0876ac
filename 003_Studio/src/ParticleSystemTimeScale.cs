/*
 * Steps the listed particle systems by hand by a fixed frame time while the flag is set, and
 * resumes any that are paused.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleSystemTimeScale : MonoBehaviour {

	public List<ParticleSystem> m_ps_list;
	bool m_flag;

	public void SetFlag(bool flag) { m_flag = flag; }

	void Awake()
	{

	}

	void Start()
	{
		// Start replaces the list with a new empty one, so systems must be added after Start.
		m_ps_list = new List<ParticleSystem>();
	}

	public void Exec()
	{
		if (!m_flag)
		{
			return;
		}

		foreach (var ps in m_ps_list )
		{
			//ポーズの場合毎フレームポーズが解除されてしまうので
			if (ps == null)
			{
				//nullだとシミュレートできないので
			}
			else
			{
				ps.Simulate(BtlFunc.GetFrameTimeConst(), true, false);
			}

		}
	}

	public void SetPlayParticle()
	{
		foreach (var ps in m_ps_list)
		{
			if (ps == null)
			{
				//nullだとシミュレートできないので
			}
			else
			{
				if (ps.isPaused)
				{
					ps.Play();
				}
			}

		}
	}
}
