// Quest kinds (SvQuestData.type) that the sortie treats apart: expeditions and the guild
// raid boss of the guild chain.
public enum QUEST_COMPETITION_TYPE
{
	EXPEDITION = GameDef.QUEST_EXPEDITION,
	RAID_BOSS_GUEILD = GameDef.QUEST_GUILD_CHAIN,
}
