using System.Collections.Generic;

/// <summary>
/// The quests of one area (map), as BaseDataManager groups them; the story (cultivate) quests
/// also stand in their own list, in the order they were added.
/// </summary>
public class QuestListPerArea
{
	public int m_area_id;
	public List<SvQuestData> m_quests = new List<SvQuestData>();
	public List<SvQuestData> m_story_quests = new List<SvQuestData>();

	public QuestListPerArea(int area_id)
	{
		m_area_id = area_id;
	}

	public void AddQuest(SvQuestData quest)
	{
		m_quests.Add(quest);
		if (quest.type == QuestTypes.Enums.CULTIVATE) {
			m_story_quests.Add(quest);
		}
	}
}
