/*
 * Shows a dialog listing the player's unlocked map areas for one chapter, with arrow buttons to
 * page between chapters, and reports the chosen area through a callback. Open builds the window
 * from a prefab, wires the opened and closed events, then calls Set before showing it. Set picks
 * the normal or hard chapter table and the starting chapter, and loads each chapter's areas into
 * m_area. SetupList then rebuilds the cell grid for the current chapter and re-binds the cell
 * buttons through map_area_info, whose click handler sends the area id back to the caller.
 */
using System;
using UnityEngine;

/// <summary>
/// Chapter Select Window
/// 
/// </summary>
public class MapAreaSelectWindow : WindowContentBase {
	/// <summary>
	/// Reply.
	/// </summary>
	protected MapAreaSelectWindowResponse.Reply m_reply;

	/// <summary>
	/// Detail Classes.
	/// </summary>
	public abstract class MapAreaSelectWindowDetail
	{
		/// <summary>
		/// Callback invoked with the reply, the area id and a chapter-changed flag; it is set by
		/// Initialize, so Initialize must run before any click arrives.
		/// </summary>
		protected System.Action<MapAreaSelectWindowResponse.Reply, int, bool> eventReply;
		public abstract void Initialize(System.Action<MapAreaSelectWindowResponse.Reply, int, bool> callback, MapAreaSelectWindow window);
		protected abstract void OnClicked(GameObject go);
	}
	[System.Serializable]
	public class MapAreaSelectInfo : MapAreaSelectWindowDetail
	{
		/// <summary>
		/// Kept index-parallel to m_area: slot i holds the button for area i, or null when that
		/// area is locked and has no cell.
		/// </summary>
		public UIEventListener[] m_button_start;
		public MapArea[] m_area;
		private MapAreaSelectWindow m_window;

		public override void Initialize(System.Action<MapAreaSelectWindowResponse.Reply, int, bool> callback, MapAreaSelectWindow window)
		{
			eventReply = callback;
			m_window = window;

			foreach( UIEventListener p_btn in m_button_start )
			{
				if(p_btn != null)
				{
					// Assigning rather than adding replaces any handler left from an earlier
					// SetupList call, so rebinding never stacks duplicates.
					p_btn.onClick = this.OnClicked;
				}
			}
		}

		protected override void OnClicked(GameObject go)
		{
			int i = 0;
			// i advances for null slots too, which keeps it aligned with m_area even when locked
			// areas leave gaps.
			foreach( UIEventListener button in m_button_start )
			{
				if(button != null && go.GetInstanceID() == button.gameObject.GetInstanceID())
				{
					SeManager.PlaySelect();

					// The flag is true when the player paged away from the chapter the window
					// opened on, e.g. opened on chapter 0 and then picked from chapter 1.
					eventReply(MapAreaSelectWindowResponse.Reply.JumpArea, m_area[i].GetId(), m_window.m_current_chapter != m_window.m_org_chapter);
					break;
				}
				i++;
			}
		}
	}

	/// <summary>
	/// Response.
	/// </summary>
	protected MapAreaSelectWindowResponse m_response = new MapAreaSelectWindowResponse();
	
	public MapAreaSelectInfo	map_area_info;
	public GameObject			m_grid;
	public GameObject			m_chapter_select_root;
	public UILabel				m_chapter_label;
	public UIEventListener		m_chapter_left;
	public UIEventListener		m_chapter_right;
	private MapArea[][]			m_area;
	public UIScrollView			m_scroll_view;
	/// <summary>
	/// Row 0 is the normal table and row 1 the hard table, chosen by m_hard; each entry is a
	/// MapSeries id, and its index is the chapter number.
	/// </summary>
	private int[][]				m_chapters = new int[][]
	{
		new int[]{1,7},
		new int[]{6,8},
	};
	public int m_current_chapter = 0;
	public int m_org_chapter;
	private bool m_hard;
	private System.Action<MapAreaSelectWindowResponse.Reply, int, bool> m_callback;
	
	private void SetupList( MapArea[] areas )
	{
		map_area_info.m_button_start = new UIEventListener[areas.Length];
		map_area_info.m_area = areas;

		// delete list object
		Transform root = m_grid.transform;
		// GetComponentsInChildren includes the root itself, hence the skip below; Unity's Destroy
		// is deferred until the end of the frame.
		foreach( Transform child in root.GetComponentsInChildren<Transform>() )
		{
			if(child == root) {
				continue;
			}
			
			GameObject.Destroy(child.gameObject);
		}
		// set list object
		GameObject original = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/area_jump_cell.prefab") as GameObject;
		for( int i = 0; i < areas.Length; i++ )
		{
			// Only areas present in UserDataManager.Areas and marked true get a cell; the others
			// leave a null button slot.
			if(UserDataManager.Areas.ContainsKey(areas[i].GetId()) && UserDataManager.Areas[areas[i].GetId()]==true)
			{
				//create list object
				GameObject to = SceneManager.Instantiate(original) as GameObject;
				Transform t = to.transform;
				t.parent = root;
				t.localPosition = new Vector3(0, 0, 0);
				t.localScale = new Vector3(1,1,1);
				
				MapAreaJumpCell c = to.GetComponent<MapAreaJumpCell>();
				c.m_title.text = areas[i].GetTitle();

				c.m_product_gold.SetTagText("<icon=font_gold_icon_24>" + areas[i].GetProductGold() +"/h");
				c.m_product_food.SetTagText("<icon=font_food_icon_24>" + areas[i].GetProductFood() +"/h");
				c.m_complete_icon.enabled = QuestUtil.IsAreaComplete(areas[i].GetId());

				if(QuestUtil.HasNextQuest(areas[i].GetId()))
				{
					c.m_badge.SetActive(true);
				}
				else
				{
					c.m_badge.SetActive(false);
				}
				
				c.SetBG( areas[i].GetId() );

				map_area_info.m_button_start[i] = to.GetComponent<UIEventListener>();
			}
		}

		// Repositions the grid and resets the scroll view so the rebuilt cells are laid out from
		// the start.
		m_grid.GetComponent<UIGrid>().repositionNow = true;
		m_scroll_view.ResetPosition();

		switch(m_current_chapter)
		{
		case 0:
			m_chapter_label.text = Localization.Get("MAP_UI_CHANGE_CHAPTER_1");
			break;
		case 1:
			m_chapter_label.text = Localization.Get("MAP_UI_CHANGE_CHAPTER_2");
			break;
		}

		// Arrows are only hidden here at either end of the chapter range; the click handlers
		// re-show the opposite arrow when paging.
		if( m_current_chapter == m_chapters[m_hard ? 1 : 0].GetLength(0)-1 )
		{
			m_chapter_right.gameObject.SetActive(false);
		}
		if(m_current_chapter == 0)
		{
			m_chapter_left.gameObject.SetActive(false);
		}
		
		MapAreaSelectInfo p_info = map_area_info;
		p_info.Initialize(m_callback, this);
	}

	public void Set( int g_current_area , System.Action<MapAreaSelectWindowResponse.Reply, int,bool> selected)
	{
		m_callback = selected;
		m_window.TitleText = Localization.Get( "MAP_UI_CHANGE_AREA" );
		// Only areas 6 and 8 switch to the hard row of m_chapters.
		if(g_current_area == 8 || g_current_area == 6)
			m_hard = true;
		switch(g_current_area)
		{
		case 1:
		case 6:
			m_current_chapter = 0;
			m_org_chapter = 0;
			// Hides chapter paging when the first area of chapter 1's series is missing from
			// UserDataManager.Areas or still false. Any area other than 1, 6, 7 or 8 keeps both
			// chapters at 0 and skips this check.
			int first_area_id = DataTableManager.GetData<MapSeries>(m_chapters[m_hard ? 1 : 0][1]).GetIds()[0];
			if(UserDataManager.Areas.ContainsKey(first_area_id) == false)
			{
				m_chapter_select_root.SetActive(false);
			}
			else if(UserDataManager.Areas[first_area_id]==false)
			{
				m_chapter_select_root.SetActive(false);
			}
			break;
		case 7:
		case 8:
			m_current_chapter = 1;
			m_org_chapter = 1;
			break;
		}

		// One array per chapter. The loop bound is the row count, so it relies on each row having
		// as many entries as there are rows (two here).
		m_area = new MapArea[m_chapters.Length][];
		for(int i = 0;i< m_chapters.Length; i++)
		{
			MapSeries series = DataTableManager.GetData<MapSeries>(m_chapters[m_hard ? 1 : 0][i]);
			// The last id of each series is left out, e.g. a series with 5 ids yields 4 areas.
			m_area[i] = new MapArea[series.GetIds().Length - 1];
			for(int j = 0; j < m_area[i].Length; j++)
			{
				m_area[i][j] = DataTableManager.GetData<MapArea>(series.GetIds()[j]);
			}
		}

		m_chapter_left.onClick = OnClickChapterLeft;
		m_chapter_right.onClick = OnClickChapterRight;
		
		SetupList(m_area[m_current_chapter]);
	}

	private void OnClickChapterLeft(GameObject go)
	{
		if(m_current_chapter > 0)
		{
			m_chapter_right.gameObject.SetActive(true);
			m_current_chapter--;
			SetupList(m_area[m_current_chapter]);
		}
	}

	private void OnClickChapterRight(GameObject go)
	{
		// GetLength(0) on a one-dimensional row is its length, so with two entries the last
		// chapter index is 1.
		int m_max_chapter = m_chapters[m_hard ? 1 : 0].GetLength(0) - 1;

		if(m_current_chapter < m_max_chapter)
		{
			m_chapter_left.gameObject.SetActive(true);
			m_current_chapter++;
			SetupList(m_area[m_current_chapter]);
		}
	}
	
	protected override void OnOpend()
	{
		base.OnOpend();
		m_response.eventOpend();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		// Passes m_reply to the closed event before the window destroys itself.
		m_response.eventClosed( m_reply );
		DestroyWindow();
	}
	
	public static MapAreaSelectWindow Open( int g_current_area , System.Action<MapAreaSelectWindowResponse.Reply, int, bool> selected,
	                                       System.Action opend = null, System.Action<MapAreaSelectWindowResponse.Reply> closed = null )
	{
		// Callbacks are wired before Set and Open, so the opened event raised by Open reaches the
		// caller's handler.
		MapAreaSelectWindow p_window = Create<MapAreaSelectWindow>("Assets/Resources/Prefabs/Interfaces/Map/area_select_window.prefab" ,
		                                                           PANEL_TYPE.UI_DIALOG, UIAnchor.Side.BottomLeft);
		if (opend != null) { p_window.m_response.eventOpend = opend; }
		if (closed != null) { p_window.m_response.eventClosed = closed; }
		
		p_window.Set(g_current_area, selected);
		p_window.Open();
		return p_window;
	}
}
