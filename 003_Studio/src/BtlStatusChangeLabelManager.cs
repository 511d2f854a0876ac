/*
 * Queues status change label requests and turns them into label instances one owner at a time. The
 * two Set overloads turn a passive change or a status change into a StatusLabelSet and queue it,
 * unless a request with the same owner and label type is already waiting. Update does nothing
 * until m_start_ok is true, which Start sets to false. After that, each Update first spawns queued
 * requests whose owner has no label with m_flag raised, then runs Exec on every live label.
 */
using UnityEngine;
using System.Collections.Generic;

public class BtlStatusChangeLabelManager : MonoBehaviour
{
	public List<BtlStatusChangeLabel> m_label_list = new List<BtlStatusChangeLabel>();	

	public GameObject m_label_prefab = null;

	public bool m_start_ok = false;

	private void Start()
	{
		m_start_ok = false;
	}

	private void Update()
	{
		if (!m_start_ok)
		{
			return ; 
		}

		SetRequestLabel();

		for (int i = 0; i < m_label_list.Count; i++)
		{
			m_label_list[i].Exec();
		}
	}

	public void Set(BtlObject obj, PASSIVE_TYPE passive_type, float val)
	{
        bool up = false;

        string str = string.Empty;

        ST_CHANGE_LABEL_TYPE type = ST_CHANGE_LABEL_TYPE.NONE;

        if (BtlStatusChangeLabel.IsDrawStatus(out up, out str , out type, obj, passive_type, val))
        {
        	StatusLabelSet set 	= new StatusLabelSet();

        	set.owner 		    = obj;
        set.passive_type    = passive_type;
        	set.st_type			= STATUS_CHANGE_TYPE.NONE;
        	set.val 		    = val;
        	set.up 			    = up;
        	set.str 		    = str;
        	set.type 		    = type;

        	// Duplicates are detected by owner and label type only. SPD and ATK_SPD both map to
        	// SPEED, so one blocks the other while it is pending.
        	if (!CheckSameTypeRequest(set))
        	{
        		m_req_list.Add(set);
        	}
        }
    }
        
	//ステータス変更示す値から作るのはこちら
	public void Set(BtlObject obj, int st_id, float coef)
	{
        StatusChangeData data = DataTableManager.GetData<StatusChangeData>(st_id);

        // The coefficient scales the table value. For example, 1.2 × 0.5 = 0.6, which then shows a
        // down arrow for attack.
        float eff_val = data.val * coef;

        bool up = false;
        
        string str = string.Empty;
        
        ST_CHANGE_LABEL_TYPE type = ST_CHANGE_LABEL_TYPE.NONE;
        
        if (BtlStatusChangeLabel.IsDrawStatus(out up, out str , out type, obj, data.st_type, eff_val))
        {
        	StatusLabelSet set 	= new StatusLabelSet();
        
        	set.owner 		    = obj;
        set.passive_type    = PASSIVE_TYPE.NONE;
        	set.st_type			= data.st_type;
        	set.val 		    = eff_val;
        	set.up 			    = up;
        	set.str 		    = str;
        	set.type 		    = type;
        	
        	if (!CheckSameTypeRequest(set))
        	{
        		m_req_list.Add(set);
        	}
        }
    }
        
	//依頼リクエスト
	public List<StatusLabelSet> m_req_list = new List<StatusLabelSet>();

	private void SetRequestLabel()
	{
		for(int i = 0; i < m_req_list.Count; i++)
		{
			if (!CheckPlayingLabel(m_req_list[i]))
			{
				SetRequestLabel(m_req_list[i]);

				// Removing at i moves the next request into slot i, and the loop then skips it;
				// that request is checked on the next Update.
				m_req_list.Remove(m_req_list[i]);
			}
		}
	}

	private void SetRequestLabel(StatusLabelSet set)
	{
		//object type cast
		GameObject prefab_obj = SceneManager.Instantiate(m_label_prefab) as GameObject;

		//parent
		prefab_obj.transform.parent = this.transform;

		//get component
		BtlStatusChangeLabel scr = prefab_obj.GetComponent<BtlStatusChangeLabel>();

		if (scr != null)
		{
			//set
			scr.Set(set.owner, set.up, set.str);

			//add
			m_label_list.Add(scr);
		}
	}

	//外部からの明示的呼び出しもあるので、タイマー監理で使われているか調べる
	public bool CheckPlayingLabel(StatusLabelSet set)
	{
		for(int i = 0; i < m_label_list.Count; i++)
		{
			if (m_label_list[i] != null && m_label_list[i].m_owner == set.owner && m_label_list[i].m_flag)
			{
				return true;
			}
		}

		return false;
	}

	public void Destroy(BtlStatusChangeLabel label)
	{
		m_label_list.Remove(label);

		// GameObject does not match this method's parameter, so this call resolves to Unity's
		// Object.Destroy.
		Destroy(label.gameObject);
	}

	//同じリクエストは出ているかどうか
	public bool CheckSameTypeRequest(StatusLabelSet set)
	{
		for(int i = 0; i < m_req_list.Count; i++)
		{
			if (m_req_list[i] != null && m_req_list[i].owner == set.owner && m_req_list[i].type == set.type)
			{
				return true;
			}
		}

		return false;
	}


	public class StatusLabelSet
	{
		public BtlObject 		owner;

		public PASSIVE_TYPE		passive_type;

		public STATUS_CHANGE_TYPE	st_type;

		public float			val;

		public bool				up;

		public string 			str;

		public ST_CHANGE_LABEL_TYPE type;
	}
}
