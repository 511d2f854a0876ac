/*
 * Lists the crews with no assigned hero in a recycling scroll view and handles picking one or
 * several of them. ListCrew wraps each crew in a CrewListIcon, which keeps its selection state
 * even while no on-screen icon is bound to it. ScrollInEvent and ScrollOutEvent bind and unbind
 * the visible icons. A click on an icon is mapped back to its wrapper and goes to
 * CrewSelectOption, which numbers the selected crews, and then to the callback given to Setup.
 * Awake must run before Setup, because CrewSelectOption.OnAwake creates the lists that the later
 * calls clear and fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// SoldierSetting 乗組員リスト.
/// </summary>
public class CrewSettingCrewList : MonoBehaviour
{
	/// <summary>
	/// 乗組員選択時の補助選択UI.
	/// </summary>
	[Serializable]
	public class CrewSelectOption
	{
		/// <summary>
		/// Invoked by OnOkClicked; if it is null, the OK button does nothing, not even play a
		/// sound.
		/// </summary>
		public System.Action eventAccept;
		[HideInInspector]
		public List<CrewListIcon> m_crews = null;
		[HideInInspector]
		public List<CrewListIcon> m_selected_crews = null;
		Vector3 m_btn_center;

		/// <summary>
		/// Zero means clicks are ignored, 1 gives single selection, and larger values allow
		/// numbered multi-selection.
		/// </summary>
		public int m_select_max = 0;

		public void OnAwake()
		{
			m_crews = new List<CrewListIcon>();
			m_selected_crews = new List<CrewListIcon>();
		}

		public void Initialize()
		{
			m_crews.Clear();
		}

		public void SetSelectOpt(List<CrewListIcon> crews, int select_max)
		{
			m_crews = crews;
			m_select_max = select_max;

			// Only the marker style is set here; existing selection numbers stay as they are.
			foreach (var crew in m_crews)
			{
				if (select_max == 1)
				{
					crew.SelectMode = CrewIcon.Marker.Single;
				}
				else
				{
					crew.SelectMode = CrewIcon.Marker.Multi;
				}
			}
		}

		/// <summary>
		/// クリアボタン.
		/// </summary>
		/// <param name="go">Go.</param>
		public void OnClearClicked(GameObject go)
		{
			SeManager.PlayCancel();
			foreach (var crew in m_selected_crews)
			{
				crew.SelectedNum = 0;
			}
			m_selected_crews.Clear();
		}

		/// <summary>
		/// OKボタンを押したとき.
		/// </summary>
		/// <param name="go">Go.</param>
		public void OnOkClicked(GameObject go)
		{
			if (eventAccept != null)
			{
				SeManager.PlaySelect();
				eventAccept();
			}
		}

		public void OnIconClicked(CrewListIcon crew)
		{
			if (m_select_max == 0)
			{
				return;
			}

			// Clicking a selected crew deselects it and renumbers the rest; for example, with
			// [A,B,C] numbered 1,2,3, clicking B leaves A=1 and C=2.
			if (0 < crew.SelectedNum)
			{
				crew.SelectedNum = 0;
				m_selected_crews.Remove(crew);

				for (int i = 0; i < m_selected_crews.Count; i++)
				{
					m_selected_crews[i].SelectedNum = i + 1;
				}
			}
			else
			{
				// When the selection is full, the most recently added crew is dropped to make
				// room; with a limit of 3 and [A,B,C], clicking D gives [A,B,D], and D is numbered
				// 3.
				if (m_select_max <= m_selected_crews.Count)
				{
					var old_icon = m_selected_crews[m_selected_crews.Count - 1];
					old_icon.SelectedNum = 0;
					m_selected_crews.RemoveAt(m_selected_crews.Count - 1);
				}

				m_selected_crews.Add(crew);
				crew.SelectedNum = m_selected_crews.Count;
			}
		}
	}

	/// <summary>
	/// Holds a crew's selection state apart from its recycled CrewIcon, so the state survives while
	/// the crew is scrolled out of view.
	/// </summary>
	public class CrewListIcon
	{
		public System.Action<CrewListIcon> eventClicked;

		CrewIcon.Marker _select_mode;

		public SvUserCrewData UserData;

		public CrewIcon icon;

		public CrewIcon.Marker SelectMode
		{
			get
			{
				return _select_mode;
			}
			set
			{
				_select_mode = value;
				// The icon is only updated while it is bound; ScrollInEvent copies the stored
				// state onto it when it comes back into view.
				if (icon != null)
				{
					icon.SelectMode = _select_mode;
				}
			}
		}

		int _selected_num;

		public int SelectedNum
		{
			get
			{
				return _selected_num;
			}
			set
			{
				_selected_num = value;
				if (icon != null)
				{
					icon.SelectedNum = _selected_num;
				}
			}
		}

		bool _selected_frame;

		public bool SelectedFrame
		{
			get
			{
				return _selected_frame;
			}
			set
			{
				_selected_frame = value;
				if (icon != null)
				{
					icon.SetSelectFrame(_selected_frame);
				}
			}
		}
	}

	/// <summary>
	/// 乗組員選択時の補助選択UIのスクリプト.
	/// </summary>
	[SerializeField]
	CrewSelectOption m_select_opt;

	[SerializeField]
	UIScrollView m_scroll;

	/// <summary>
	/// リストの動的生成スクリプト.
	/// </summary>
	[SerializeField]
	UIDynamicContent m_dynamic_scroll;

	/// <summary>
	/// Extra click handler from Setup, called after the selection has been updated.
	/// </summary>
	System.Action<CrewListIcon> IconClicked;

	/// <summary>
	/// クルーの配列.
	/// </summary>
	List<CrewListIcon> m_crews;

	public List<CrewListIcon> Crews
	{
		get
		{
			return m_crews;
		}
	}

	public CrewSelectOption SelectOpt
	{
		get
		{
			return m_select_opt;
		}
	}

	public UIScrollView ScrollView
	{
		get
		{
			return m_scroll;
		}
	}

	/// <summary>
	/// ソートを掛ける元となる値.
	/// </summary>
	SortListCrew m_sort_list;

	int m_sort_condition;

	void Awake()
	{
		// OnAwake has to run first, because Initialize calls Clear on lists that OnAwake creates.
		m_select_opt.OnAwake();
		Initialize();
	}

	/// <summary>
	/// 初期化処理.
	/// </summary>
	public void Initialize()
	{
		m_select_opt.Initialize();
	}

	/// <summary>
	/// クルーアイコンを削除する.
	/// </summary>
	/// <param name="icon">Crew. </param>
	void RemoveItem(CrewIcon icon)
	{
		icon.SelectedNum = 0;
		icon.gameObject.SetActive(false);
		icon.transform.parent = m_scroll.transform;
	}

	public void Setup(System.Action<CrewListIcon> icon_clicked = null)
	{
		Initialize();
		ListCrew();
		// The list always begins in single-select mode; ChangeSelectMax switches it to
		// multi-select.
		m_select_opt.SetSelectOpt(m_crews, 1);
		// A null argument keeps any callback set by an earlier Setup.
		if (icon_clicked != null)
		{
			IconClicked = icon_clicked;
		}
	}


	/// <summary>
	/// クルーリストの再設定.
	/// </summary>
	public void ResetCrewList()
	{
		Initialize();
		ListCrew();
	}

	/// <summary>
	/// 仕事していないクルーたちを並べる.
	/// </summary>
	void ListCrew()
	{
		m_crews = new List<CrewListIcon>();
		foreach (var crew in UserDataManager.Crews.Values)
		{
			// Only crews whose user_hero_id is 0 are listed; fresh wrappers are built, so all
			// selection numbers start at 0.
			if (crew.user_hero_id == 0)
			{
				CrewListIcon new_crew = new CrewListIcon();
				new_crew.UserData = crew;
				new_crew.eventClicked = OnCrewClicked;
				m_crews.Add(new_crew);
			}
		}
		// Sort needs m_sort_list, so this line must run before the Sort call below.
		m_sort_list = new SortListCrew();
		m_dynamic_scroll.Initialize(m_crews.Count, ScrollInEvent, ScrollOutEvent);
		// Sorts again with the last condition used, so a rebuilt list keeps its order.
		Sort(m_sort_condition);
	}
	void ScrollInEvent(int index, Transform parent)
	{
		// The entry is unbound first, so a slot without a CrewIcon leaves it with no icon.
		m_crews[index].icon = null;
		if (parent.childCount > 0)
		{
			var crew = parent.GetComponent<CrewIcon>();
			if (crew != null)
			{
				crew.SetCrew(m_crews[index].UserData, true);
				crew.SelectMode = m_crews[index].SelectMode;
				crew.SelectedNum = m_crews[index].SelectedNum;
				crew.SetSelectFrame(m_crews[index].SelectedFrame);
				crew.eventClicked = OnIconClicked;
				m_crews[index].icon = crew;
			}
		}
	}

	void ScrollOutEvent(int index, Transform parent)
	{
		m_crews[index].icon = null;
	}

	/// <summary>
	/// 売却の複数選択に切り替える.
	/// </summary>
	public void ChangeSelectMax(bool is_max)
	{
		if (is_max)
		{
			//売却数を増やす
			int select_max = (int)BaseDataManager.GetDefineData(DefineDataType.CREW_SELLING_MAX);
			// The limit comes from define data and is cast to int.
			m_select_opt.SetSelectOpt(m_crews, select_max);
		}
		else
		{
			//1に戻す
			m_select_opt.SetSelectOpt(m_crews, 1);
		}
		// The selection is always cleared after switching, so numbering starts again from 1 under
		// the new limit.
		m_select_opt.OnClearClicked(null);
	}

	/// <summary>
	/// キャラクターアイコンがクリックされた時呼び出されます.
	/// </summary>
	void OnIconClicked(IconBase icon)
	{
		var crew_icon = (CrewIcon)icon;
		// Finds the wrapper by user_crew_id, because recycled icons do not keep their list index.
		var crew = m_crews.Find(a => a.UserData.user_crew_id == crew_icon.UserData.user_crew_id);
		if (crew != null && crew.eventClicked != null)
		{
			crew.eventClicked(crew);
		}
	}

	void OnCrewClicked(CrewListIcon crew)
	{
		SeManager.PlaySelect();
		m_select_opt.OnIconClicked(crew);

		if (IconClicked != null)
		{
			IconClicked(crew);
		}
	}

	public void Sort(int sort_value)
	{
		m_sort_condition = sort_value;
		// The sorter is prepared with the condition before its CompareFunc is used in the list
		// sort.
		m_sort_list.Sort(sort_value);
		//情報を掛けた値を元に、ソートを掛けます。
		// ただ、リストは選択しているクルー、最大選択数を持っているので、そこに影響がないように
		// ソートを掛けなければならない。
		m_crews.Sort((a, b) => m_sort_list.CompareFunc(a.UserData, b.UserData));
		m_dynamic_scroll.Reset(m_crews.Count, 0);
	}
}
