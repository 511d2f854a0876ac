using UnityEngine;

/// <summary>
/// The hero side of the crew setting window: the hero's crew slots (up to its slot_num), the crew
/// on board in them. A tapped slot is the one the next crew is set into (SelectedUserCrewID is its
/// crew, 0 for an empty slot); the reinforce button raises the crew of that slot.
/// </summary>
public class CrewSettingHeroPart : MonoBehaviour
{
	[SerializeField] private CrewIcon[] m_slot_icons;
	[SerializeField] private UIButton m_reinforce_button;
	[SerializeField] private UIComponentFader m_preview;

	private SvUserCrewData[] m_slot_crews = new SvUserCrewData[0];
	private long m_user_hero_id;
	private long m_selected_user_crew_id = 0;

	public long SelectedUserCrewID { get { return m_selected_user_crew_id; } }

	/// <summary>
	/// The picture of the selected crew, which fades when the selection changes.
	/// </summary>
	public UIComponentFader Preview { get { return m_preview; } }

	private void Awake()
	{
		UIEventListener.Get(m_reinforce_button.gameObject).onClick = OnReinforceButton;
		foreach (CrewIcon icon in m_slot_icons) {
			icon.eventClicked = OnSlotClicked;
		}
	}

	public void Setup(long user_hero_id)
	{
		m_user_hero_id = user_hero_id;
		SvUserHeroData hero = UserDataManager.Heroes[user_hero_id];
		SvSoldierTeamObj soldier;
		SvUserCrewData[] crews = UserDataManager.Soldiers.TryGetValue(user_hero_id, out soldier) && soldier.crew_list != null ? soldier.crew_list : new SvUserCrewData[0];

		m_slot_crews = new SvUserCrewData[m_slot_icons.Length];
		bool selected_on_board = false;
		for (int i = 0; i < m_slot_icons.Length; ++i) {
			m_slot_icons[i].gameObject.SetActive(i < hero.slot_num);
			m_slot_crews[i] = (i < crews.Length) ? crews[i] : null;
			m_slot_icons[i].SetCrew(m_slot_crews[i], true);
			bool selected = m_slot_crews[i] != null && m_slot_crews[i].user_crew_id == m_selected_user_crew_id;
			selected_on_board |= selected;
			m_slot_icons[i].SetSelectFrame(selected);
		}
		if (!selected_on_board) {
			m_selected_user_crew_id = 0;
		}
		SetReinforceButton();
	}

	private void OnSlotClicked(IconBase icon)
	{
		int slot = System.Array.IndexOf(m_slot_icons, icon);
		if (slot < 0) {
			return;
		}
		SeManager.PlaySelect();
		m_selected_user_crew_id = (m_slot_crews[slot] != null) ? m_slot_crews[slot].user_crew_id : 0;
		for (int i = 0; i < m_slot_icons.Length; ++i) {
			m_slot_icons[i].SetSelectFrame(i == slot);
		}
		SetReinforceButton();
		CrewSettingWindow.Instance.CrewPart.SetButton();
	}

	private void SetReinforceButton()
	{
		SvUserCrewData crew;
		m_reinforce_button.isEnabled = UserDataManager.Crews.TryGetValue(m_selected_user_crew_id, out crew) && crew.level < CrewUtil.GetCrewMaxLevel(1);
	}

	private void OnReinforceButton(GameObject go)
	{
		if (m_selected_user_crew_id != 0) {
			SeManager.PlaySelect();
			CrewSettingWindow.Instance.Dialog.OpenReinforceFreeCrew(m_selected_user_crew_id);
		}
	}

	/// <summary>
	/// Debug: takes every crew off the hero.
	/// </summary>
	public void TestReleaseAll()
	{
		CrewSettingWindow.Instance.Dialog.Send(GameSetUserCrewRequest.Create(m_user_hero_id, new long[0]));
	}

	public CrewIcon GetTutorialEmptyCrewIcon()
	{
		for (int i = 0; i < m_slot_icons.Length; ++i) {
			if (m_slot_icons[i].gameObject.activeSelf && m_slot_crews[i] == null) {
				return m_slot_icons[i];
			}
		}
		return null;
	}

	public CrewIcon GetTutorialUpgradableCrewIcon()
	{
		for (int i = 0; i < m_slot_icons.Length; ++i) {
			if (m_slot_crews[i] != null && m_slot_crews[i].level < CrewUtil.GetCrewMaxLevel(1)) {
				return m_slot_icons[i];
			}
		}
		return null;
	}

	public GameObject GetTutorialReinforceButton()
	{
		return m_reinforce_button.gameObject;
	}
}
