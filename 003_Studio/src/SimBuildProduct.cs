/*
 * Keeps a pool of build-progress gauges, one per landmark in the user data, parented under this
 * object at half scale and hidden until used. Load must run before SetBuildGauge, because it sizes
 * and fills the pool and creates the dictionary that binds each target object to the gauge it is
 * using. Each SetBuildGauge call then claims, updates or frees the gauge for one target.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimBuildProduct : MonoBehaviour
{
	private GameObject m_build_gauge_bar_prefab = null;
	private SimGauge[] m_build_gauge_bar = null;
	private Dictionary<GameObject, SimGauge> m_build_gauge_dic = null;
	/// <summary>
	/// Pool size; Load replaces this with the landmark count, so with zero landmarks the pool is
	/// empty.
	/// </summary>
	private int m_build_max = 5;

	public void Load()
	{
		m_build_max = UserDataManager.Landmarks.Values.Count;
		LoadPrefab();
		CreateGaugeBar();
		m_build_gauge_dic = new Dictionary<GameObject, SimGauge>();
	}

	private void LoadPrefab()
	{
		m_build_gauge_bar_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Sim/uiHPBar02_build") as GameObject;
	}

	private void CreateGaugeBar()
	{
		m_build_gauge_bar = new SimGauge[m_build_max];
		for (int i = 0; i < m_build_max; i++)
		{
			GameObject gauge_bar = SceneManager.Instantiate(m_build_gauge_bar_prefab) as GameObject;
			m_build_gauge_bar[i] = gauge_bar.GetComponent<SimGauge>();
			gauge_bar.transform.parent = this.transform;
			gauge_bar.transform.localScale *= 0.5f;
			gauge_bar.SetActive(false);
		}
	}

	/// <summary>
	/// The first inactive gauge goes to a new target with time left. If every gauge is busy, the
	/// target gets none, and the next call tries again. A now of zero or less hides and unbinds a
	/// bound gauge, and does nothing for an unbound target.
	/// </summary>
	public void SetBuildGauge(GameObject target_obj, float max, float now)
	{
		if (m_build_gauge_dic.ContainsKey(target_obj))
		{
			if (now > 0)
			{
				ExecBuidGauge(target_obj, max, now);
			}
			else
			{
				m_build_gauge_dic[target_obj].gameObject.SetActive(false);
				m_build_gauge_dic.Remove(target_obj);
			}
		}
		else
		{
			if (now > 0)
			{
				foreach (SimGauge gauge in m_build_gauge_bar)
				{
					if (!gauge.gameObject.activeSelf)
					{
						gauge.gameObject.SetActive(true);
						gauge.gameObject.transform.position = target_obj.transform.position;
						gauge.SetTime(max, now);
						m_build_gauge_dic.Add(target_obj, gauge);

						break;
					}
				}
			}
		}
	}

	private void ExecBuidGauge(GameObject target_obj, float max, float now)
	{
		SimGauge gauge;
		if (m_build_gauge_dic.ContainsKey(target_obj))
		{
			gauge = m_build_gauge_dic[target_obj];
			gauge.gameObject.SetActive(true);
			gauge.gameObject.transform.position = target_obj.transform.position;
			gauge.SetTime(max, now);
		}
	}
}
