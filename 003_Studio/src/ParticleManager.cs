/*
 * Runs the particle systems of a timed effect. Enabling the object clears and stops them,
 * StartWithDuraration restarts them with emission on, and Update turns emission off once the time
 * passes and then calls the finish callback.
 */
using UnityEngine;


public class ParticleManager : MonoBehaviour {

	public ParticleSystem[] m_particles;

	private System.Action m_finish_delegate = null;//!アニメ終了時に呼び出されるデリゲート.
	private float m_duraration = 0.0f;//!アニメーションの再生時間.
	private float m_timer = 0.0f;//!経過時間.

	//! アニメーションの開始と設定.
	public void StartWithDuraration(float duraration, System.Action finish = null)
	{
		m_duraration = duraration;
		m_timer = 0.0f;
		m_finish_delegate = finish;

		foreach(ParticleSystem ps in m_particles)
		{
			ps.Clear();
			ps.Play();
			ps.enableEmission = true;
		}
	}

	//! 開始時に呼び出される.
	private void Start()
	{
		foreach(ParticleSystem ps in m_particles)
		{
			ps.Clear();
			ps.Stop();
		}
	}

	//! 有効時.
	private void OnEnable()
	{
		Start();
	}

	//! 毎フレーム呼び出される更新.
	private void Update()
	{
		// A duration of 0 stops the timer, so emission stays on. Resetting it to 0 below makes the
		// callback fire only once.
		if(m_duraration != 0)
		{
			m_timer += Time.deltaTime;

			if(m_timer > m_duraration)
			{
				foreach(ParticleSystem ps in m_particles)
				{
					ps.enableEmission = false;
				}

				m_duraration = 0;

				//終了時に呼び出して欲しいメソッドがあるなら呼び出す.
				if(m_finish_delegate != null)
				{
					m_finish_delegate();
				}
			}
		}
	}
	//! アニメーションの再生状態を返す.
	public bool IsPlaying()
	{
		// Counts live particles, so it stays true after emission stops until the last particle
		// dies.
		foreach(ParticleSystem ps in m_particles)
		{
			if(ps.particleCount != 0)
				return true;
		}
		return false;
	}
}
