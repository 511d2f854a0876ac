/*
 * Drives a sort dropdown. CreateSortList builds one toggle button per sort label under a grid, in
 * a toggle group no existing UIToggle uses, then chooses the starting option. SortChange stores
 * the chosen index, calls onSortChange and rewrites the title. OnSortChangeButton reaches
 * SortChange again when another button is picked. Clear destroys the buttons and drops the
 * callback, so the next CreateSortList rebuilds them.
 */
using UnityEngine;

/// <summary>
/// ギアホープリストシーンのソートボタンです.
/// </summary>
public class SortButton : MonoBehaviour
{
	/// <summary>
	/// リストに表示されるitemのプレハブ.
	/// </summary>
	[SerializeField]
	protected GameObject m_filter_type_prefab;

	/// <summary>
	/// ソート表示名
	/// </summary>
	[SerializeField]
	protected UILabel m_sort_title;
	
	/// <summary>
	/// ソートのボタンGrid
	/// </summary>
	[SerializeField]
	protected UIGrid m_sort_grid;
	
	/// <summary>
	/// ソートの背景を閉じるボタン
	/// </summary>
	[SerializeField]
	protected UIEventListener m_sort_close_button;
	
	/// <summary>
	/// ソートボタン
	/// </summary>
	[SerializeField]
	protected UIButton m_sort_button;

	/// <summary>
	/// ソートに変更があったときのデリゲート
	/// </summary>
	public System.Action<int> onSortChange;
	
	/// <summary>
	/// ソートボタンのリストに表示されるitem
	/// </summary>
	protected FilterTypeButton[] m_filter_button_list;

	protected int m_sort_count = -1;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// Tapping the background forwards a click to the sort button instead of acting itself;
		// OnSortChangeButton reuses this to close the list.
		m_sort_close_button.onClick = delegate(GameObject go)
		{
			// 被らないようにする
			m_sort_button.gameObject.SendMessage("OnClick");
		};
	}

	/// <summary>
	/// ソートボタンのリストを作成.
	/// </summary>
	public void CreateSortList(System.Action<int> sort_change, string[] sort_value, int default_sort_count = -1)
	{
		onSortChange = sort_change;
		
		// 空いてるグループを取得
		int group = GetUnusedToggleGroup();
		
		// ボタンリスト作成
		if (m_filter_button_list == null)
		{
			// Buttons are built only on the first call after construction or Clear; later calls
			// keep them and ignore the new labels.
			m_filter_button_list = new FilterTypeButton[sort_value.Length];
			
			int value_num = 0;
			foreach(string value in sort_value)
			{
				GameObject o = SceneManager.Instantiate(m_filter_type_prefab) as GameObject;
				Transform t = o.transform;
				t.parent = m_sort_grid.transform;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
				
				FilterTypeButton filter_button = o.GetComponent<FilterTypeButton>();
				// The first button starts checked, and each button reports its own index when
				// chosen.
				filter_button.Set(GetFilterTypeButtonName(value), group, value_num, (value_num == 0), OnSortChangeButton);
				m_filter_button_list[value_num] = filter_button;
				
				++value_num;
			}
			
			// グリッド即時反映
			m_sort_grid.repositionNow = true;
		}

		// An out-of-range default is dropped; for example, with 4 buttons a default of 4 becomes
		// -1.
		default_sort_count = (m_filter_button_list.Length <= default_sort_count) ? -1 : default_sort_count;

		int sort = 0;
		// With a default, every toggle is set to match it. Without one, sort counts up to the
		// first checked toggle and ends equal to the button count if none is checked.
		for (int i = 0; i < m_filter_button_list.Length; ++i)
		{
			// 初期値指定がされていれば、デフォルト値扱い(最優先)
			if (default_sort_count >= 0)
			{
				m_filter_button_list[i].m_toggle.value = (i == default_sort_count);
				sort = default_sort_count;
			}
			else
			{
				// 現在チェックされているもの(デフォルト値)をソートの初期状態にする
				if (m_filter_button_list[i].m_toggle.value)
				{
					break;
				}
				sort++;
			}
		}
		
		// 初期状態を直接反映してしまう
		this.SortChange(sort);
	}

	/// <summary>
	/// ソートを変更する.
	/// </summary>
	protected virtual void SortChange(int sort_count)
	{
		m_sort_count = sort_count;

		if (onSortChange != null)
		{
			onSortChange(sort_count);
		}
		
		SetTitle(sort_count);
	}
	
	/// <summary>
	/// ソート種別表示
	/// </summary>
	protected virtual void SetTitle(int sort_count)
	{
		string sortString = string.Empty;
		// An index past the list, as when nothing was checked, shows the heading with no option
		// name.
		if (sort_count < m_filter_button_list.Length)
		{
			sortString = m_filter_button_list[sort_count].m_name.text;
		}
		m_sort_title.text = Localization.Get("HERO_LIST_SORT_BUTTON") + "\n" + sortString;
	}

	/// <summary>
	/// ソートボタンの名前（テキストUID）を取得する
	/// </summary>
	protected virtual string GetFilterTypeButtonName(string value)
	{
		return Localization.Get( value );
	}

	/// <summary>
	/// ソートボタンを押したときのコールバック
	/// </summary>
	protected virtual void OnSortChangeButton(int sort_count)
	{
		// Choosing the option already active does nothing.
		if (m_sort_count != sort_count) 
		{
			m_sort_close_button.onClick(m_sort_close_button.gameObject);
			
			SortChange(sort_count);
		}
	}

	/// <summary>
	/// どのトグルグループも使われていないIDを取得する
	/// </summary>
	/// <returns>トグルグループID</returns>
	private int GetUnusedToggleGroup()
	{
		// Tries ids from 1 upward against every live UIToggle; if groups 1 and 2 are taken, 3 is
		// returned.
		int unused_group_id = 1;
		while (true)
		{
			bool isUsed = false;
			
			foreach (var toggle in UIToggle.list)
			{
				if (toggle.group == unused_group_id)
				{
					isUsed = true;
					break;
				}
			}
			
			if (isUsed == true)
			{
				++unused_group_id;
			}
			else
			{
				break;
			}
		};
		
		return unused_group_id;
	}

	/// <summary>
	/// リストのソートをクローズ.
	/// </summary>
	public void Close()
	{
	}

	public void Clear()
	{
		if (m_sort_grid)
		{
			// 配下のアイコンをすべて破棄する
			foreach(Transform child in m_sort_grid.transform)
			{
				if(child == m_sort_grid)
				{
					continue;
				}
				Destroy(child.gameObject);
			}
			
			m_filter_button_list = null;
			onSortChange = null;
		}
	}
}
