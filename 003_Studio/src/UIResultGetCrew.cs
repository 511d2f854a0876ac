using UnityEngine;

/// <summary>
/// One crew member got in the result's crew list: its icon from the user's crew row.
/// </summary>
public class UIResultGetCrew : MonoBehaviour
{
	public CrewIcon m_crew_icon;
	public SvQuestRewardCrewData m_crew;

	public void SetCrewData(SvQuestRewardCrewData crew)
	{
		m_crew = crew;
		SvUserCrewData user_crew;
		if (UserDataManager.Crews.TryGetValue(crew.crew_id, out user_crew))
		{
			m_crew_icon.SetCrew(user_crew, false);
		}
	}
}
