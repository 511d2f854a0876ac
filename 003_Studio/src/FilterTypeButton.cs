using System;
using UnityEngine;

/// <summary>
/// One choice of a sort or filter list: a toggle in a group and its name. Switching it on hands
/// its value to the change callback.
/// </summary>
public class FilterTypeButton : MonoBehaviour
{
	public UIToggle m_toggle;
	public UILabel m_name;

	private int m_value;
	private Action<int> m_on_change;

	public int Value { get { return m_value; } }

	public void Set(string name, int group, int value, bool check, Action<int> on_change)
	{
		m_name.text = name;
		m_value = value;
		m_on_change = on_change;
		m_toggle.group = group;
		m_toggle.value = check;
		EventDelegate.Add(m_toggle.onChange, OnToggleChange);
	}

	private void OnToggleChange()
	{
		if (m_toggle.value && m_on_change != null) {
			m_on_change(m_value);
		}
	}
}
