/*
 * A SortButton whose title shows the chosen filter button's label and whose sort changes can be
 * refused. When CanSortChange returns false, the toggles revert to the current m_sort_count and
 * SortChangeError runs.
 */
using System;
using UnityEngine;

public class RankingSortButton : SortButton
{
	[SerializeField]
	private UILabel m_button_title;

	public Func<int,bool> CanSortChange = null;

	public Action SortChangeError = null;

	override protected void SetTitle(int sort_count)
	{
		string txt = string.Empty;
		// An index past the filter buttons leaves the title empty.
		if (sort_count < m_filter_button_list.Length)
		{
			txt = m_filter_button_list [sort_count].m_name.text;
		}
		m_sort_title.text = txt;
	}

	override protected string GetFilterTypeButtonName(string value)
	{
		return value;
	}

    override protected void OnSortChangeButton(int sort_count)
    {
        if (CanSortChange(sort_count))
        {
            base.OnSortChangeButton(sort_count);
        }
        else
        {
            // Puts every toggle back so only the current sort stays checked, undoing the click.
            for (int i = 0; i < m_filter_button_list.Length; ++i)
            {
                m_filter_button_list[i].m_toggle.value = (i == m_sort_count);
            }

            SortChangeError();
        }
    }

	public void SetButtonTitle(string text)
	{
		if (m_button_title != null)
		{
			m_button_title.text = text;
		}
	}
}
