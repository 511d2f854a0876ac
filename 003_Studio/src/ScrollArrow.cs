using UnityEngine;

/// <summary>
/// The arrows at the ends of a scroll list: each shows while there is more of the list beyond
/// its end.
/// </summary>
public class ScrollArrow : MonoBehaviour
{
	public UIScrollView m_scroll_view;
	public GameObject m_arrow_prev;
	public GameObject m_arrow_next;

	public void OnChangeScroll()
	{
		if (m_scroll_view == null) return;
		UIPanel panel = m_scroll_view.panel;
		Bounds b = m_scroll_view.bounds;
		bool vertical = m_scroll_view.movement == UIScrollView.Movement.Vertical;
		float size = vertical ? b.size.y : b.size.x;
		float view = (panel != null) ? (vertical ? panel.height : panel.width) : size;
		bool more = size > view;
		if (m_arrow_prev != null) m_arrow_prev.SetActive(more);
		if (m_arrow_next != null) m_arrow_next.SetActive(more);
	}
}
