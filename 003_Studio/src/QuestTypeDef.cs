/// <summary>
/// Quest kinds (SvQuestData.type) that start their battle in their own way: the expedition, the
/// treasure chest (GameDef.QUEST_*) and the tag quest that uses up its keys.
/// </summary>
public enum QuestTypeDef
{
	EXPEDITION = GameDef.QUEST_EXPEDITION,
	TREASURE_CHEST = GameDef.QUEST_TREASURE,
	TAG_COMPLETE = 17,
}
