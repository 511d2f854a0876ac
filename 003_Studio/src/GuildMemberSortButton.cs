/*
 * Closes the sort list by firing the close button's click handler while its collider is enabled.
 */
using UnityEngine;

public class GuildMemberSortButton : SortButton
{
	public void CloseSortList()
	{
		BoxCollider component = m_sort_close_button.GetComponent<BoxCollider>();
		if (component.enabled)
		{
			m_sort_close_button.onClick(m_sort_close_button.gameObject);
		}
	}
}
