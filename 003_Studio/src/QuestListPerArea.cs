using System.Collections.Generic;

/// <summary>
/// The quests of one map area (BaseDataManager's quests per map), in the order of their ids: the
/// area's story runs through them, the one with a cultivate_map_id opening the next map.
/// </summary>
public class QuestListPerArea
{
	public int m_area_id;
	public List<SvQuestData> m_story_quests = new List<SvQuestData>();

	public QuestListPerArea( int area_id )
	{
		m_area_id = area_id;
	}

	public void AddQuest( SvQuestData quest )
	{
		int index = m_story_quests.FindIndex( q => q.id > quest.id );
		if ( index < 0 )
		{
			m_story_quests.Add( quest );
		}
		else
		{
			m_story_quests.Insert( index, quest );
		}
	}
}
