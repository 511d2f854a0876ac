/// <summary>
/// Expedition map whose hubs start a battle for their first user quest, unless that quest is
/// already cleared. It ends with an expedition clear message when the quest has no cultivate ID.
/// </summary>
public class MapExpedition : MapBase
{
	protected override int m_map_series
	{
		get
		{
			return 3;
		}
	}

	/// <summary>
	/// Returns false on every path. When a quest is started, it clears the PvP, GA and GvG flags
	/// and opens sortie selection with the quest's max sortie.
	/// </summary>
	public override bool GetUserQuest(int area_id,int hub_id)
	{
		var quests = QuestUtil.GetUserQuestsByAreaAndHub(area_id, hub_id);
		if (quests.Count == 0)
		{
			return false;
		}
		if (quests[0].is_cleared == 1)
		{
			return false;
		}
		QuestUtil.SetLastQuest(quests[0].quest_id);
        GameWork.s_map_start_data.m_is_pvp_battle       = false;
        GameWork.s_map_start_data.m_is_ga_battle        = false;
        GameWork.s_map_start_data.m_is_gvg_chain_battle = false;
        BtlStart.SortieSelect(QuestUtil.GetLastBaseQuest().max_sortie, m_map_main.SetDramaStartBeforeRTS);
		return false;
	}

	protected override void ItemClosed(WindowResponse.Reply rep)	
	{
		var quest = QuestUtil.GetLastBaseQuest();
		// A nonzero cultivate_id1 takes the base close handling; otherwise a clear direction opens
		// and returns to the normal state when closed.
		if (quest.cultivate_id1 != 0)
		{
			base.ItemClosed(rep);
		}
		else
		{
			MapQuestClearDirection.Open(false, false, 0, 0, rep => SetNomalState(), Localization.Get("QUEST_CLEAR_EXPEDITION"), 0, 0, null);
		}
	}

	protected override void FirstHubEnable(int area)
	{
			GetArea(area).GetHub(0).Enable();
	}
}
