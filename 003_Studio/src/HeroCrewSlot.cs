using System;
using UnityEngine;

/// <summary>
/// The crew slots of a hero: the crew on board (UserDataManager.Soldiers) one icon a slot, the
/// slots past the hero's slot count hidden. A tap on the slot row calls eventSlotClicked.
/// </summary>
public class HeroCrewSlot : MonoBehaviour
{
	[SerializeField]
	private CrewIcon[] m_crew_icons;
	[SerializeField]
	private GameObject[] m_empty_slots;
	[SerializeField]
	private UIButton m_button;

	public Action eventSlotClicked;

	private void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnClick;
	}

	private void OnClick(GameObject go)
	{
		if (eventSlotClicked != null && (m_button == null || m_button.isEnabled)) {
			eventSlotClicked();
		}
	}

	public void SetHero(SvUserHeroData hero_data, bool is_button)
	{
		SvSoldierTeamObj soldier;
		SvUserCrewData[] crews = null;
		if (UserDataManager.Soldiers.TryGetValue(hero_data.user_hero_id, out soldier)) {
			crews = soldier.crew_list;
		}
		for (int i = 0; i < m_crew_icons.Length; ++i) {
			bool open = i < hero_data.slot_num;
			bool set = open && crews != null && i < crews.Length && crews[i] != null;
			m_crew_icons[i].gameObject.SetActive(set);
			if (set) {
				m_crew_icons[i].SetCrew(crews[i], is_button);
			}
			if (m_empty_slots != null && i < m_empty_slots.Length) {
				m_empty_slots[i].SetActive(open && !set);
			}
		}
	}

	public void SetButtonEnable(bool enable)
	{
		if (m_button != null) {
			m_button.isEnabled = enable;
		}
	}
}
