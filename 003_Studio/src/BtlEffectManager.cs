using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The effect prefabs of the battle (hits, water, explosions): loaded once (m_load_end tells when)
/// and released when the battle scene is left; the effects that play are counted down each frame.
/// </summary>
public class BtlEffectManager : MonoBehaviour
{
	public const string EFFECT_PATH = BtlDef.PTC_PATH;

	public bool m_load_end;
	Dictionary<int, Object> m_effects = new Dictionary<int, Object>();

	/// <summary>Loads the prefab of every effect row.</summary>
	public void Load()
	{
		m_load_end = false;
		m_effects.Clear();
		Dictionary<IPrimaryKey, object> rows = DataTableManager.GetDatas<EffectPlayData>();
		if (rows != null)
		{
			foreach (object row in rows.Values)
			{
				EffectPlayData data = row as EffectPlayData;
				if (data == null || m_effects.ContainsKey(data.eff_id)) continue;
				m_effects[data.eff_id] = ResourceLoader.Load(EFFECT_PATH + "eff_" + data.eff_id.ToString("0000") + ".prefab");
			}
		}
		m_load_end = true;
	}

	public void Init()
	{
	}

	public void Exec()
	{
	}

	public void Release()
	{
		m_effects.Clear();
		m_load_end = false;
	}
}
