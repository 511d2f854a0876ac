using System;
using UnityEngine;

/// <summary>
/// One player in the friend window's lists (friends, received requests, search result): shows the
/// player and hands the taps on its buttons to the window through the events. The main and sub
/// buttons stand once a tab (FriendWindow.TabType) in the prefab: release / share quest, approve /
/// deny, request / none.
/// </summary>
public class FriendCell : MonoBehaviour
{
	public event Action<SvFriendProfileData> eventVisitAction;
	public event Action<SvFriendProfileData> eventMainAction;
	public event Action<SvFriendProfileData> eventSubAction;
	/// <summary>Asked on the search tab whether the player may still be sent a request.</summary>
	public event Func<int, bool> CanRequest;

	[SerializeField] private UILabel m_name_label;
	[SerializeField] private UILabel m_level_label;
	[SerializeField] private GameObject m_new_mark;
	[SerializeField] private UIButton m_visit_button;
	[SerializeField] private UIButton[] m_main_buttons;
	[SerializeField] private UIButton[] m_sub_buttons;
	[SerializeField] private Transform m_icon_root;
	private HeroIcon m_hero_icon;

	private SvFriendProfileData m_data;
	private int m_tab_index;

	/// <summary>Drops the handlers of an earlier use of the cell and wires the buttons to the events.</summary>
	public void Init()
	{
		Dispose();

		if (m_visit_button != null)
		{
			UIEventListener.Get(m_visit_button.gameObject).onClick = (go) => { if (eventVisitAction != null) eventVisitAction(m_data); };
		}
		foreach (UIButton button in m_main_buttons ?? new UIButton[0])
		{
			if (button != null) UIEventListener.Get(button.gameObject).onClick = (go) => { if (eventMainAction != null) eventMainAction(m_data); };
		}
		foreach (UIButton button in m_sub_buttons ?? new UIButton[0])
		{
			if (button != null) UIEventListener.Get(button.gameObject).onClick = (go) => { if (eventSubAction != null) eventSubAction(m_data); };
		}
	}

	public void SetFrinedData(SvFriendProfileData data, int tab_index)
	{
		m_data = data;
		m_tab_index = tab_index;

		if (m_name_label != null) m_name_label.text = data.name;
		if (m_level_label != null) m_level_label.text = data.level.ToString();
		if (m_new_mark != null) m_new_mark.SetActive(data.is_new == 1);
		// The player's leader, as the sortie's helper cell shows it.
		if (m_icon_root != null)
		{
			if (m_hero_icon == null)
			{
				m_hero_icon = HeroIcon.Create();
				m_hero_icon.transform.parent = m_icon_root;
			}
			m_hero_icon.SetFriendHero(data, 0, 0f, false);
		}

		ShowButtons(m_main_buttons);
		ShowButtons(m_sub_buttons);

		switch (tab_index)
		{
		case FriendWindow.TabType.FriendList:
			// The share quest button works only while the friend's shared quest is open.
			UpdateButtonState(1, FriendUtil.CanPlayShareQuest(data));
			break;
		case FriendWindow.TabType.FriendSearch:
			UpdateButtonState(0, CanRequest == null || CanRequest(data.user_id));
			break;
		}
	}

	/// <summary>Enables or disables the shown tab's main (0) or sub (1) button.</summary>
	public void UpdateButtonState(int button_index, bool is_enable)
	{
		UIButton[] buttons = (button_index == 0) ? m_main_buttons : m_sub_buttons;
		if (buttons != null && m_tab_index >= 0 && m_tab_index < buttons.Length && buttons[m_tab_index] != null)
		{
			buttons[m_tab_index].isEnabled = is_enable;
		}
	}

	public void SetActive(bool is_active)
	{
		gameObject.SetActive(is_active);
	}

	/// <summary>Clears the handlers so that a recycled cell fires none for the player shown before.</summary>
	public void Dispose()
	{
		eventVisitAction = null;
		eventMainAction = null;
		eventSubAction = null;
		CanRequest = null;
	}

	private void ShowButtons(UIButton[] buttons)
	{
		if (buttons == null) return;
		for (int i = 0; i < buttons.Length; ++i)
		{
			if (buttons[i] == null) continue;
			buttons[i].gameObject.SetActive(i == m_tab_index);
			buttons[i].isEnabled = true;
		}
	}
}
