/*
 * Sets the sort title to the name of the filter button at sort_count, or to empty text past the
 * end.
 */
using UnityEngine;

public class PopupList : SortButton {
	
	protected override void SetTitle(int sort_count)
	{
		string str = string.Empty;
		if (sort_count < m_filter_button_list.Length)
		{
			str = m_filter_button_list[sort_count].m_name.text;
		}
		m_sort_title.text = str;
	}
}
