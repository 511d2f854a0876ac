/// <summary>
/// Quest kinds (SvQuestData.type) that the quest list marks: the friend share quest and the guild
/// chain quest (GameDef.QUEST_*).
/// </summary>
public enum SvQuestType
{
	FRIEND_INVITE = GameDef.QUEST_FRIEND_SHARE,
	GUILD_CHAIN = GameDef.QUEST_GUILD_CHAIN,
}
