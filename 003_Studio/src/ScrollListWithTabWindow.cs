using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scroll list window with a row of two to four tabs over the list. A tab shows a title and a
/// mark with a number; switching tabs calls the tab's change event.
/// </summary>
public class ScrollListWithTabWindow : ScrollListWindow
{
	public enum TabLayout
	{
		Two = 2,
		Three = 3,
		Four = 4,
	}

	public UIToggle[] m_toggles;
	public UILabel[] m_toggle_labels;
	public GameObject[] m_toggle_marks;
	public UILabel[] m_toggle_mark_labels;

	private int m_reserve_index = -1;

	public void SetTabLayout(TabLayout layout)
	{
		for (int i = 0; i < m_toggles.Length; ++i) {
			m_toggles[i].gameObject.SetActive(i < (int)layout);
		}
	}

	public void SetToggleText(int index, string text)
	{
		m_toggle_labels[index].text = text;
	}

	public string GetToggleText(int index)
	{
		return m_toggle_labels[index].text;
	}

	/// <summary>
	/// The mark is hidden for zero.
	/// </summary>
	public void SetToggleMarkNum(int index, int num)
	{
		m_toggle_marks[index].SetActive(num > 0);
		if (m_toggle_mark_labels != null && index < m_toggle_mark_labels.Length && m_toggle_mark_labels[index] != null) {
			m_toggle_mark_labels[index].text = num.ToString();
		}
	}

	/// <summary>
	/// change gets the tab's new state each time the tab is switched on or off.
	/// </summary>
	public void SetToggleChangeEvent(int index, Action<bool> change)
	{
		UIToggle toggle = m_toggles[index];
		EventDelegate.Add(toggle.onChange, () => change(toggle.value));
	}

	public void SetToggleEnable(int index, bool enable)
	{
		UIButton button = m_toggles[index].GetComponent<UIButton>();
		if (button != null) {
			button.isEnabled = enable;
		}
		Collider col = m_toggles[index].GetComponent<Collider>();
		if (col != null) {
			col.enabled = enable;
		}
	}

	public void SelectToggle(int index)
	{
		m_toggles[index].value = true;
	}

	/// <summary>
	/// The tab is selected when the window has opened.
	/// </summary>
	public void SelectReserve(int index)
	{
		m_reserve_index = index;
	}

	public int GetSelectedToggleIndex()
	{
		for (int i = 0; i < m_toggles.Length; ++i) {
			if (m_toggles[i].value) {
				return i;
			}
		}
		return -1;
	}

	protected override void Opening()
	{
		base.Opening();
		if (m_Proc.Func == null && m_reserve_index >= 0) {
			SelectToggle(m_reserve_index);
			m_reserve_index = -1;
		}
	}
}
