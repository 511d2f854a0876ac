using System;
using UnityEngine;

/// <summary>
/// Full window holding one scrolled grid of cells, with a label shown in the middle when the list
/// has nothing to show.
/// </summary>
public class ScrollListWindow : FullWindowBase
{
	public enum Anchor
	{
		Center,
		Top,
		Bottom,
	}

	public UIScrollView m_scroll_view;
	public UIScrollBar m_scroll_bar;
	public UIGrid m_ui_grid;
	public UILabel m_center_label;

	/// <summary>
	/// Places not in the grid where a child is hung by AddAnchorChild, in the order of Anchor.
	/// </summary>
	public Transform[] m_anchors;

	public void AddChild(Transform child)
	{
		m_ui_grid.AddChild(child);
		child.localScale = Vector3.one;
	}

	public void AddAnchorChild(Transform child, Anchor anchor)
	{
		Transform parent = (m_anchors != null && (int)anchor < m_anchors.Length) ? m_anchors[(int)anchor] : m_scroll_view.transform;
		child.parent = parent;
		child.localPosition = Vector3.zero;
		child.localScale = Vector3.one;
	}

	public void RemoveChild(Transform child)
	{
		m_ui_grid.RemoveChild(child);
		Destroy(child.gameObject);
	}

	public virtual void RemoveChildAll()
	{
		foreach (Transform child in m_ui_grid.GetChildList()) {
			RemoveChild(child);
		}
	}

	public int GetChildCount()
	{
		return m_ui_grid.transform.childCount;
	}

	public void SetRepositionNow()
	{
		m_ui_grid.repositionNow = true;
	}

	public void ResetPostion()
	{
		m_scroll_view.ResetPosition();
	}

	public void SetCustomSort(Comparison<Transform> sort)
	{
		m_ui_grid.sorting = UIGrid.Sorting.Custom;
		m_ui_grid.onCustomSort = sort;
	}

	public void SetScrollBarEnable(bool enable)
	{
		if (m_scroll_bar != null) {
			m_scroll_bar.gameObject.SetActive(enable);
		}
	}

	public void SetDisableDragIfFits(bool enable)
	{
		m_scroll_view.disableDragIfFits = enable;
	}

	public void SetCenterLabelText(string text)
	{
		m_center_label.text = text;
		m_center_label.gameObject.SetActive(true);
	}

	public void HideCenterLabel()
	{
		m_center_label.gameObject.SetActive(false);
	}
}
