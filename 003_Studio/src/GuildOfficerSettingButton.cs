/// <summary>
/// Sets the sort title to the chosen filter button's name, or empty when the index is out of range.
/// </summary>
public class GuildOfficerSettingButton : SortButton
{
	protected override void SetTitle(int sort_count)
	{
		string text = string.Empty;
		if (sort_count < m_filter_button_list.Length)
		{
			text = m_filter_button_list[sort_count].m_name.text;
		}
		m_sort_title.text = text;
	}
}
