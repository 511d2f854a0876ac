/// <summary>
/// Quest kinds and activate conditions of the quest master rows (SvQuestData.type,
/// SvQuestData.activate_condition); the values are GameDef's QUEST_* numbers.
/// </summary>
public class QuestDef
{
	public enum Type
	{
		NONE = GameDef.QUEST_NONE,
		MAIN = GameDef.QUEST_MAIN,
		EXPEDITION = GameDef.QUEST_EXPEDITION,
		GUILD_CHAIN_BATTLE = GameDef.QUEST_GUILD_CHAIN,
	}

	public enum QUEST_TYPE
	{
		FRIEND_LOAN = GameDef.QUEST_FRIEND_SHARE,
	}

	public enum ACTIVETE_CONDITION
	{
		/// <summary>Weekly quest (MapEvent lists activate_condition 6 as the weekday quests).</summary>
		WEEK = 6,
	}
}
