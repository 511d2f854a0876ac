/// <summary>
/// Phase numbers of the tutorial phases, the same numbers as the TutorialIntroDef and
/// TutorialIngameDef entries that TutorialManager starts them under (and reports to the server).
/// </summary>
public enum TUTORIAL_PHASE
{
	None = (int)TutorialIntroDef.DataTransferConfirmation,
	game_summary = (int)TutorialIntroDef.GameSummary,
	sim_job_change = (int)TutorialIngameDef.SIM_JobChange,
	guild_top = (int)TutorialIngameDef.GUILD_Top,
	guild_guild_info = (int)TutorialIngameDef.GUILD_Info,
	guild_shop = (int)TutorialIngameDef.GUILD_CommandShop,
	guild_shop2 = (int)TutorialIngameDef.GUILD_ItemShop,
	guild_join = (int)TutorialIngameDef.GUILD_Join,
	guild_chain_info = (int)TutorialIngameDef.GUILD_CHAIN_Info,
	guild_chain_sortie = (int)TutorialIngameDef.GUILD_CHAIN_Sortie,
	gvg_info = (int)TutorialIngameDef.GUILD_GvgInfo,
	gvg_map = (int)TutorialIngameDef.GUILD_GvgMap,
}
