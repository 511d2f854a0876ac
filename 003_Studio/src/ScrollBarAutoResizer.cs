using UnityEngine;

/// <summary>
/// Sits on a scroll view and keeps its scroll bar as long as the view's panel along the view's
/// movement, so the bar follows the panel when the panel is resized. The lists hand it their scroll
/// view and bar (SetResizeEvent); it is optional on the scroll view.
/// </summary>
public class ScrollBarAutoResizer : MonoBehaviour
{
	private UIScrollView m_scroll;
	private UIProgressBar m_bar;
	private int m_length = -1;

	public void SetResizeEvent(UIScrollView scroll, UIProgressBar bar)
	{
		m_scroll = scroll;
		m_bar = bar;
		m_length = -1;
		Resize();
	}

	private void LateUpdate()
	{
		Resize();
	}

	private void Resize()
	{
		if (m_scroll == null || m_bar == null || m_bar.backgroundWidget == null || m_scroll.panel == null)
		{
			return;
		}

		bool vertical = m_scroll.movement == UIScrollView.Movement.Vertical;
		int length = (int)System.Math.Round(vertical ? m_scroll.panel.height : m_scroll.panel.width);
		if (length == m_length)
		{
			return;
		}
		m_length = length;

		if (vertical)
		{
			m_bar.backgroundWidget.height = length;
		}
		else
		{
			m_bar.backgroundWidget.width = length;
		}
	}
}
