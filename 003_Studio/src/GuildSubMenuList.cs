/*
 * Turns the sort dropdown into a guild sub-menu picker. SetMenuList destroys any buttons built
 * earlier before building new ones and then asks the grid to lay them out again. The title shows a
 * fixed caption and the selected entry's name.
 */
using UnityEngine;

public class GuildSubMenuList : SortButton
{
    [SerializeField] UILabel m_sub_menu_title;
    [SerializeField] UILabel m_select_menu_title;

    public void SetMenuList(System.Action<int> on_change, string[] values, int default_count)
    {
        if (m_filter_button_list != null)
        {
            foreach (var btn in m_filter_button_list)
            {
                GameObject.Destroy(btn.gameObject);
            }
            m_filter_button_list = null;
        }

        CreateSortList(on_change, values, default_count);
        m_sort_grid.repositionNow = true;
    }

    protected override void SetTitle(int sort_count)
    {
        m_sort_title.text = Localization.Get("GUILD_WINDOW_TOP_SUB_MENU_SELECT");
        // sort_count indexes the built buttons, so it must be within the values passed to
        // SetMenuList.
        m_select_menu_title.text = m_filter_button_list[sort_count].m_name.text;
    }

    public void CloseMenuList()
    {
        // Calls the close button's click handler directly, but only while its collider is enabled.
        if (m_sort_close_button.GetComponent<Collider>().enabled)
        {
            m_sort_close_button.onClick(m_sort_close_button.gameObject);
        }
    }
}
