using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sprites drawn over the battle objects (HP bars, target and skill marks, the skill cursor)
/// in pools of slots per BTL_SPRITE kind; each object asks for them through its sprite stock and
/// a shown sprite stays for its display time. It also owns the damage and status change labels.
/// </summary>
public class BtlSpriteManager : MonoBehaviour
{
	public const int SPRITE_POOL_MAX = 64;
	public const float DISP_TIME = 2.0f;

	public class SpriteSlot
	{
		public bool used;
		public float timer;
		public GameObject target;
		public Vector3 pos;
	}

	public BtlDamageLabelManager m_bdlm;
	public BtlStatusChangeLabelManager m_status_change_mgr;

	Dictionary<BTL_SPRITE, SpriteSlot[]> m_pool = new Dictionary<BTL_SPRITE, SpriteSlot[]>();
	HashSet<BTL_SPRITE> m_hidden = new HashSet<BTL_SPRITE>();
	Dictionary<BTL_SPRITE, bool> m_hp_bar_name = new Dictionary<BTL_SPRITE, bool>();
	List<BtlObject> m_skill_cursor = new List<BtlObject>();
	List<GameObject> m_skill_target_mark = new List<GameObject>();
	List<GameObject> m_target_mark = new List<GameObject>();
	List<GameObject> m_condition_target_mark = new List<GameObject>();

	public void Load()
	{
		if (m_bdlm == null) m_bdlm = gameObject.AddComponent<BtlDamageLabelManager>();
		if (m_status_change_mgr == null) m_status_change_mgr = gameObject.AddComponent<BtlStatusChangeLabelManager>();
	}

	public void Init()
	{
		m_pool.Clear();
		m_hidden.Clear();
		m_hp_bar_name.Clear();
		m_skill_cursor.Clear();
		m_skill_target_mark.Clear();
		m_target_mark.Clear();
		m_condition_target_mark.Clear();
	}

	SpriteSlot[] GetPool(BTL_SPRITE id)
	{
		SpriteSlot[] pool;
		if (!m_pool.TryGetValue(id, out pool))
		{
			pool = new SpriteSlot[SPRITE_POOL_MAX];
			for (int i = 0; i < pool.Length; i++) pool[i] = new SpriteSlot();
			m_pool[id] = pool;
		}
		return pool;
	}

	/// <summary>
	/// Shows the sprites an object asked for: a ready stock gets a slot and plays (unless its kind is
	/// hidden); a playing one follows the object until its display time is over, then its slot is
	/// free again.
	/// </summary>
	public void ExeDispSprite(ref SpriteDispStock[] stocks, BtlObject obj)
	{
		foreach (SpriteDispStock stock in stocks)
		{
			if (stock.state == SPRITE_DISP_STATE.READY && m_hidden.Contains(stock.sprite_id))
			{
				stock.Init();
			}
			else if (stock.state == SPRITE_DISP_STATE.READY)
			{
				SpriteSlot[] pool = GetPool(stock.sprite_id);
				for (int i = 0; i < pool.Length; i++)
				{
					if (pool[i].used) continue;
					pool[i].used = true;
					pool[i].timer = (stock.disp_timer > 0.0f) ? stock.disp_timer : DISP_TIME;
					pool[i].target = obj.gameObject;
					stock.sprite_idx = i;
					stock.state = SPRITE_DISP_STATE.PLAY;
					break;
				}
			}
			else if (stock.state == SPRITE_DISP_STATE.PLAY)
			{
				SpriteSlot slot = GetPool(stock.sprite_id)[stock.sprite_idx];
				slot.pos = obj.GetPosition() + stock.offset_pos;
				if (!slot.used || !obj.IsLive())
				{
					slot.used = false;
					stock.Init();
				}
			}
		}
	}

	/// <summary>The sprite is asked for again: its display time starts over.</summary>
	public void ResetDispTimer(BTL_SPRITE sprite_id, int sprite_idx, float disp_timer)
	{
		if (sprite_idx < 0) return;
		GetPool(sprite_id)[sprite_idx].timer = (disp_timer > 0.0f) ? disp_timer : DISP_TIME;
	}

	public void Exec()
	{
		foreach (SpriteSlot[] pool in m_pool.Values)
		{
			foreach (SpriteSlot slot in pool)
			{
				if (!slot.used) continue;
				slot.timer -= BtlDef.FRAME_TIME;
				if (slot.timer <= 0.0f || slot.target == null) slot.used = false;
			}
		}
		m_skill_cursor.RemoveAll(o => o == null || !o.IsLive());
	}

	public void LateExec()
	{
		m_target_mark.RemoveAll(o => o == null);
		m_condition_target_mark.RemoveAll(o => o == null);
	}

	/// <summary>Hides the sprites of these kinds from now on (the battle is over).</summary>
	public void HideSprite(BTL_SPRITE[] sprite_ids)
	{
		foreach (BTL_SPRITE id in sprite_ids)
		{
			m_hidden.Add(id);
			foreach (SpriteSlot slot in GetPool(id)) slot.used = false;
		}
	}

	public void SetHpBarNameFlag(BTL_SPRITE sprite_id, bool flag)
	{
		m_hp_bar_name[sprite_id] = flag;
	}

	/// <summary>Shows the skill cursor over a hero; returns its index.</summary>
	public int SetSkillCursor(BtlObject owner)
	{
		m_skill_cursor.Add(owner);
		return m_skill_cursor.Count - 1;
	}

	public void ResetSkillCursor(int idx)
	{
		if (idx >= 0 && idx < m_skill_cursor.Count) m_skill_cursor[idx] = null;
	}

	public void SetSkillTargetMark(GameObject obj)
	{
		m_skill_target_mark.Add(obj);
	}

	public void ResetSkillTargetMark()
	{
		m_skill_target_mark.Clear();
	}

	public void ResetTargetMark(GameObject obj)
	{
		m_target_mark.Remove(obj);
	}

	public void SetConditionTargetMarkSkillCamera(GameObject obj)
	{
		if (!m_condition_target_mark.Contains(obj)) m_condition_target_mark.Add(obj);
	}

	public void ResetConditionTargetMark(GameObject obj)
	{
		m_condition_target_mark.Remove(obj);
	}
}
