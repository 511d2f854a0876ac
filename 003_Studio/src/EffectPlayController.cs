using UnityEngine;

/// <summary>
/// The effects a BtlObject plays (hits, status changes, skills): a fixed stock of slots, each
/// counting its frames to the end frame of its EffectPlayData row. Effects that ignore a pause
/// (no_time_stop) keep running while the battle is stopped.
/// </summary>
public class EffectPlayController
{
	public class EffectStock
	{
		public bool active;
		public int eff_play_id;			// EffectPlayData id
		public int eff_id;
		public float frame;				// frames played
		public float end_frame;
		public float rot_y;
		public float rot_z;
		public Transform node;
		public float scale;
		public bool no_time_stop;
		public bool is_st_change;		// kept by a status change until it ends
		public float fade;

		public float GetRemainTime()
		{
			return Mathf.Max(0.0f, (end_frame - frame) / BtlDef.EXCEL_FRAME_RATE);
		}
	}

	public EffectStock[] m_eff_stock = new EffectStock[0];

	public void Load(int stock_max)
	{
		m_eff_stock = new EffectStock[stock_max];
		for (int i = 0; i < stock_max; i++) m_eff_stock[i] = new EffectStock();
	}

	public void Init()
	{
		foreach (EffectStock s in m_eff_stock) s.active = false;
	}

	/// <summary>Starts an effect in a free slot (the oldest one when all are busy); returns the slot.</summary>
	public int SetEffectPlay(int eff_play_id, float rot_y, float rot_z, Transform node, float obj_scale, float hit_range, bool no_time_stop, bool is_st_change)
	{
		if (m_eff_stock.Length == 0) return -1;
		EffectPlayData data = DataTableManager.GetData<EffectPlayData>(eff_play_id);
		int idx = -1;
		float oldest = -1.0f;
		for (int i = 0; i < m_eff_stock.Length; i++)
		{
			if (!m_eff_stock[i].active)
			{
				idx = i;
				break;
			}
			if (!m_eff_stock[i].is_st_change && m_eff_stock[i].frame > oldest)
			{
				oldest = m_eff_stock[i].frame;
				idx = i;
			}
		}
		if (idx < 0) return -1;
		EffectStock s = m_eff_stock[idx];
		s.active = true;
		s.eff_play_id = eff_play_id;
		s.eff_id = (data != null) ? data.eff_id : 0;
		s.frame = 0.0f;
		s.end_frame = (data != null) ? data.eff_end_frame : 0.0f;
		s.rot_y = rot_y;
		s.rot_z = rot_z;
		s.node = node;
		s.scale = obj_scale * hit_range;
		s.no_time_stop = no_time_stop;
		s.is_st_change = is_st_change;
		s.fade = 0.0f;
		return idx;
	}

	/// <summary>One frame: effects run to their end frame (status change effects until they are ended).</summary>
	public void Exec()
	{
		bool stopped = BtlMain.GetBtlMain() != null && BtlMain.GetBtlMain().m_stop_mode == STOP_MODE.STOP;
		float add = BtlDef.FRAME_TIME * BtlDef.EXCEL_FRAME_RATE;
		foreach (EffectStock s in m_eff_stock)
		{
			if (!s.active || (stopped && !s.no_time_stop)) continue;
			s.frame += add;
			if (!s.is_st_change && s.frame >= s.end_frame) s.active = false;
		}
	}

	public int GetEffectID(int stock_idx)
	{
		return (stock_idx >= 0 && stock_idx < m_eff_stock.Length && m_eff_stock[stock_idx].active) ? m_eff_stock[stock_idx].eff_id : -1;
	}

	/// <summary>The slot that plays an effect id (-1: none).</summary>
	public int GetEffectStockIdx(int eff_id, float play_time)
	{
		for (int i = 0; i < m_eff_stock.Length; i++)
		{
			if (m_eff_stock[i].active && m_eff_stock[i].eff_id == eff_id) return i;
		}
		return -1;
	}

	public bool IsEffectPlay(int eff_play_id)
	{
		foreach (EffectStock s in m_eff_stock)
		{
			if (s.active && s.eff_play_id == eff_play_id) return true;
		}
		return false;
	}

	public void EndEffectPlay(int eff_play_id)
	{
		EndEffectPlay(eff_play_id, 0.01f);
	}

	public void EndEffectPlay(int eff_play_id, float fade)
	{
		for (int i = 0; i < m_eff_stock.Length; i++)
		{
			if (m_eff_stock[i].active && m_eff_stock[i].eff_play_id == eff_play_id) EndEffectPlayIdx(i, fade);
		}
	}

	public void EndEffectPlayIdx(int stock_idx, float fade)
	{
		if (stock_idx < 0 || stock_idx >= m_eff_stock.Length) return;
		m_eff_stock[stock_idx].fade = fade;
		m_eff_stock[stock_idx].active = false;
	}

	public void EndEffectPlayAll()
	{
		foreach (EffectStock s in m_eff_stock) s.active = false;
	}

	/// <summary>Drops the one-shot effects; the effects of status changes go on.</summary>
	public void CancelEffectPlay()
	{
		foreach (EffectStock s in m_eff_stock)
		{
			if (!s.is_st_change) s.active = false;
		}
	}
}
