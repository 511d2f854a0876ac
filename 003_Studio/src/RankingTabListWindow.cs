/*
 * Keeps several parallel scroll lists, with root, view, bar and grid arrays sharing one index.
 * Selecting a list points the base window's scroll view, bar and grid at that list. Opening always
 * starts at list 0, and RemoveChildAll empties every grid.
 */
using UnityEngine;

/// <summary>
/// ランキングのタブリストウィンドウ
/// </summary>
public class RankingTabListWindow : ScrollListWithTabWindow
{
	public UIEventListener m_point_shop_button;

	public GameObject[] m_root_list;

	public UIScrollView[] m_view_list;			//ランキング用ScrollView

	public UIScrollBar[] m_bar_list;	    	//リストのバー

	public UIGrid[] m_grid_list;

    private int m_selcet_list_idx;

    protected override void OnOpen()
    {
        // Runs first so the base fields already refer to list 0 when base.OnOpen runs.
        ChangeScrollList(0);

        base.OnOpen();
    }

	public override void RemoveChildAll()
	{
        foreach (var grid in m_grid_list)
        {
            // Unassigned array entries are skipped.
            if (!grid) { continue; }
		    foreach (Transform target in grid.transform)
		    {
                grid.RemoveChild(target);
                Destroy(target.gameObject);
		    }
        }
	}

    public int SelectListIndex
    {
        get { return m_selcet_list_idx; }
    }

    public UIScrollView CurrentScrollView
    {
        get { return m_view_list[m_selcet_list_idx]; }
    }

    /// <summary>
    /// Shows the root at index scroll and hides the others, swapping in that list's view, bar and
    /// grid. An out-of-range value hides every root and leaves the base fields unchanged, but the
    /// index is still stored.
    /// </summary>
    public void ChangeScrollList(int scroll)
    {
        for (var i = 0; i < m_root_list.Length; ++i)
        {
            if (scroll == i)
            {
                m_root_list[i].SetActive(true);
                m_scroll_view = m_view_list[i];
                m_scroll_bar = m_bar_list[i];
                m_ui_grid = m_grid_list[i];
                SetDisableDragIfFits(true);
            }
            else
            {
                m_root_list[i].SetActive(false);
            }
        }
        m_selcet_list_idx = scroll;
    }
}
