using System.Collections.Generic;

/// <summary>
/// One person of the hero master data: the personal row, the heroes (jobs) that are this person,
/// and the chain of awakening quests that lead to them.
/// </summary>
public class HeroPersonalData
{
	public SvHeroPersonalData m_personal_data;
	public List<SvHeroData> m_heroes = new List<SvHeroData>();
	public List<SvQuestData> m_awakening_quests = new List<SvQuestData>();
}
