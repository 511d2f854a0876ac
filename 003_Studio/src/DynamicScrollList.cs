/*
 * Displays a long vertical list with a small pool of reused cell objects. Create must run after
 * the public fields are set: it clamps the counts, instantiates the cells under m_root, gives cell
 * i list index i and raises m_event_scroll_in so the owner can fill it. Update then watches the
 * cells' transform change flags. When the list has moved, a hidden cell at one end is moved to the
 * next index at the other end, placed at y = -m_height * index, and announced through the scroll
 * out and scroll in events. The scroll bar is driven from the panel offset. DestroyList releases
 * the cells, and Update stays idle until Create runs again.
 */
using UnityEngine;
using System;

public class DynamicScrollList : MonoBehaviour
{
	public UIPanel  m_panel;


    /// <summary>
    /// Called with (list index, cell) when a cell takes a new index, both at creation and when it
    /// is recycled.
    /// </summary>
    public  Action<int, GameObject>    m_event_scroll_in;
    /// <summary>
    /// Called with the old index just before a cell is given a new one.
    /// </summary>
    public Action<int, GameObject>    m_event_scroll_out;
    public  GameObject m_cell;          // 動的生成するセル
	public  Transform     m_root;         // ルートノード
	public  int         m_object_num;   // シーンが動的生成するセルの数
	public  int         m_max_list;     // リスト全体の数

	public  UIProgressBar m_scroll_bar;

	public  float    m_width;
	public  float    m_height;
	public  int      m_init_position;

	public int m_max_par_line;

	public Vector3 old_panel_pos;

	private Transform[]   m_objects;      // 生成したセルの管理
	private UIWidget[][]      m_widgets;
	private bool[]      m_visible;
	private int[]       m_index;

	public UIScrollView m_scroll_view;

	private Vector3   m_root_pos_old;
	private Vector3   m_scroll_root_org;
	private float m_panel_height;

	public void Create()
	{
		// バーの設定
		if( m_max_list * m_height < m_panel.height)
		{
			// The bar is hidden when all rows fit, e.g. 5 rows of height 40 give 200, which is
			// less than a panel height of 300.
			m_scroll_bar.alpha = 0.0f;
		}
		else
		{
			m_scroll_bar.alpha = 1.0f;
		}

		if( m_max_list < m_object_num )
		{
			m_object_num = m_max_list;
		}
		// Keeps the pool from running past the end, e.g. a list of 20 with 6 cells and a start of
		// 17 becomes a start of 14.
		if( m_init_position + m_object_num > m_max_list)
		{
			m_init_position = m_max_list - m_object_num;
		}
		m_objects = new Transform[m_object_num];
		m_widgets = new UIWidget[m_object_num][];
		m_visible = new bool[m_object_num];
		m_index = new int[m_object_num];

		// オブジェクトの生成
		for( int i=0; i<m_object_num; i++)
		{
			m_objects[i] = ((GameObject)SceneManager.Instantiate(m_cell)).transform;
			m_objects[i].parent = m_root;

			// ローカル座標を適時変更することを想定して(0,0,0)にしておく
			m_objects[i].localPosition = Vector3.zero;
			m_objects[i].localRotation = Quaternion.identity;
			m_objects[i].localScale = Vector3.one;

			// The flag is cleared so that placing the cell is not taken as scrolling on the first
			// Update.
			m_objects[i].hasChanged = false;
			m_widgets[i] = m_objects[i].GetComponentsInChildren<UIWidget>();
			m_visible[i] = false;
			// m_index maps each pool slot to the list row it shows; the rows start as 0 to n-1.
			m_index[i] = i;

			if (m_event_scroll_in != null)
			    m_event_scroll_in(i, m_objects[i].gameObject);
		}

		// ルートクラスのセット
		m_root.hasChanged = false;
		m_root_pos_old = m_root.position;

		m_scroll_bar.onChange = null;
		m_scroll_bar.onDragFinished = null;

		// The panel origin is stored so the bar value can be computed from how far the panel has
		// moved.
		m_scroll_root_org = m_panel.transform.localPosition;
		m_scroll_view = m_panel.GetComponent<UIScrollView>();

		// Saved here for ResetPosition.
		old_panel_pos = m_panel.transform.localPosition;
	}

	/// <summary>
	/// A cell counts as visible if any of its widgets is; a cell with no widgets is never visible.
	/// </summary>
	private bool IsVisible( UIWidget[] widgets )
	{
		foreach( UIWidget widget in widgets )
		{
			if( m_panel.IsVisible( widget ) )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns int.MinValue for an empty array; Min likewise returns int.MaxValue.
	/// </summary>
	private int Max(params int[] v)
	{
		int max = int.MinValue;
		foreach( int value in v )
		{
			if(value > max)
			{
				max = value;
			}
		}
		return max;
	}

	private int Min(params int[] v)
	{
		int min = int.MaxValue;
		foreach( int value in v )
		{
			if(value < min)
			{
				min = value;
			}
		}
		return min;

	}
	private void OnDisable()
	{
		// The bar's active state follows this list's enabled state.
		m_scroll_bar.gameObject.SetActive(false);

	}

	private void OnEnable()
	{
		m_scroll_bar.gameObject.SetActive(true);

	}

	// Update is called once per frame
	void Update()
	{
		if (m_objects == null)
		{
			return;
		}
		// The start row is applied once as a drag fraction, e.g. start 10, row height 40, 40 rows,
		// panel 300: 400 / (1600 - 300) ≈ 0.31.
		if( m_init_position != 0 )
		{
			// 初期位置の移動
			m_scroll_view.SetDragAmount(0.0f, (float)(m_init_position * m_height) / (m_height * m_max_list - m_panel.height), false );

			m_init_position = 0;
		}
		bool changed = false;
		// Work continues only if some cell's transform reported a change; each flag is cleared as
		// it is read.
		foreach( Transform obj in m_objects )
		{
			if( obj.hasChanged )
			{
				changed = true;
				obj.hasChanged = false;
			}
		}
		if(changed)
		{
			int max = Max(m_index);
			int min = Min(m_index);

			// 位置の取得
			Vector3  movement = m_root.position - m_root_pos_old;
			m_root_pos_old = m_root.position;

			// 範囲外かの判定
			int move_up = 0;
			int move_down = 0;

			for( int i=0; i<m_objects.Length; i++ )
			{
				bool visible = IsVisible(m_widgets[i]);
				// NGUI's GetSides returns left, top, right, bottom, so sides[1] is the top edge in
				// world space. A hidden cell among the two lowest indices lying above it counts
				// toward move_up, and a hidden cell among the two highest indices lying below it
				// counts toward move_down.
				Vector3[] sides = m_panel.GetSides(null);

                if (!visible)
                {
					if (m_index[i] <= min + 1)
					{
						// 下に行っていて(切り上げて)

						if( sides[1].y < m_objects[i].position.y)
						{
							// 下にいる
							move_up++;
						}
					}
					if (m_index[i] >= max - 1)
					{
						// 上に行っていて(切り下げて)

						if( sides[1].y > m_objects[i].position.y)
						{
							// 上にいる
							move_down ++;
						}
					}
                }

			}

			// At most one cell is recycled per direction per frame, e.g. rows 0 to 5 showing: the
			// cell with index 0 becomes row 6 at y = -6 * m_height, and at the end of the list
			// nothing moves.
			if(move_up >= 1 && movement.y > 0.0f)
			{
				// 上に移動
				for( int i=0; i<m_objects.Length; i++ )
				{
					if( m_index[i] == min )
					{
						max++;
						if (max < m_max_list)
						{
						    if (m_event_scroll_out != null)
						        m_event_scroll_out(m_index[i], m_objects[i].gameObject);

							m_index[i] = max;

						    if (m_event_scroll_in != null)
						        m_event_scroll_in(m_index[i], m_objects[i].gameObject);

						    m_objects[i].localPosition = new Vector3(m_objects[i].localPosition.x, -m_height * m_index[i], m_objects[i].localPosition.z);
						    // Clearing the flag keeps this repositioning from being read as
						    // scrolling on the next frame.
						    m_objects[i].hasChanged = false;
                		}

						break;
					}
				}
			}
			// Mirror case: the cell with the highest index becomes min - 1, unless row 0 is
			// already shown.
			if(move_down >= 1 && movement.y < 0.0f)
			{
				// 下に移動
				for( int i=0; i<m_objects.Length; i++)
				{
					if(m_index[i] == max)
					{
						min--;
						if (min >= 0)
						{
						    if (m_event_scroll_out != null)
						        m_event_scroll_out(m_index[i], m_objects[i].gameObject);

						    m_index[i] = min;

						    if (m_event_scroll_in != null)
						        m_event_scroll_in(m_index[i], m_objects[i].gameObject);

						    m_objects[i].localPosition = new Vector3(m_objects[i].localPosition.x, -m_height * m_index[i], m_objects[i].localPosition.z);
						    m_objects[i].hasChanged = false;
                		}
						break;
					}
				}

			}

			// バーを動かす
			UIScrollBar progress = m_scroll_bar as UIScrollBar;
			// The value is the panel offset over the scrollable length, e.g. offset 130, 40 rows
			// of 40, panel 300: 130 / 1300 = 0.1; the bar size is 300 / 1600 ≈ 0.19.
			progress.value = (m_panel.transform.localPosition - m_scroll_root_org).y / (m_height * m_max_list - m_panel.height);
			progress.barSize = m_panel.height / ( m_height * m_max_list);
		}
	}

	/// <summary>
	/// Expects Create to have run, since it reads m_objects.
	/// </summary>
	public void DestroyList()
	{
		// オブジェクトの破棄
		for( int i=0; i<m_objects.Length; i++)
		{
			if( m_objects[i] != null )
			{
				Destroy(m_objects[i].gameObject);
			}
		}
		m_objects = null;
		m_widgets = null;
		m_visible = null;
		m_index = null;
	
		// バーの非表示
		m_scroll_bar.alpha = 0.0f;
	}

	public void ResetPosition()
	{
		// Restores the panel position captured at the end of Create; the cells' indices are left
		// as they are.
		m_panel.transform.localPosition = old_panel_pos;
		
	}
}
