using UnityEngine;

// <summary>
// スクロールビューの中身の大きさに合わせてスクロールバーの大きさと位置を直す (UIDynamicContent, UIDynamicContentChat)
// </summary>
public class ScrollBarAutoResizer : MonoBehaviour
{
	private UIScrollView	m_scroll;
	private UIProgressBar	m_scroll_bar;

	public void SetResizeEvent(UIScrollView scroll, UIProgressBar scroll_bar)
	{
		m_scroll = scroll;
		m_scroll_bar = scroll_bar;
		if (m_scroll != null && m_scroll_bar != null) {
			if (m_scroll.movement == UIScrollView.Movement.Horizontal) {
				m_scroll.horizontalScrollBar = m_scroll_bar;
			} else {
				m_scroll.verticalScrollBar = m_scroll_bar;
			}
			m_scroll.UpdateScrollbars();
		}
	}

	void LateUpdate()
	{
		if (m_scroll != null && m_scroll_bar != null) {
			m_scroll.UpdateScrollbars();
		}
	}
}
