/// <summary>
/// Quest kinds that the sortie window tells apart by the last quest's type (GameDef.QUEST_*).
/// </summary>
public enum CampaignQuestType
{
	EXPLORE = GameDef.QUEST_EXPEDITION,
	GUILD_CHAIN = GameDef.QUEST_GUILD_CHAIN,
}
