/// <summary>
/// Quest kinds as the quest table's type holds them (the QUEST_* numbers of GameDef).
/// </summary>
public enum QuestKind
{
	E_SHARE = GameDef.QUEST_FRIEND_SHARE,
}
