/// <summary>
/// The map series a quest belongs to (the MapSeries id, GameDef.MAP_SERIES_*): each opens its own
/// map scene.
/// </summary>
public enum QUEST_TYPE
{
	NONE = 0,
	MAIN_N = GameDef.MAP_SERIES_NORMAL,
	EVENT = GameDef.MAP_SERIES_EVENT,
	EXPEDITION = GameDef.MAP_SERIES_EXPEDITION,
	EVENT_PICKUP = GameDef.MAP_SERIES_ADVENT,
	TRAVEL = GameDef.MAP_SERIES_TRAVEL,
	MAIN_H = GameDef.MAP_SERIES_HARD,
	SUB_2_N = GameDef.MAP_SERIES_NORMAL_2ND,
	SUB_2_H = GameDef.MAP_SERIES_HARD_2ND,
	VORTEX = GameDef.MAP_SERIES_JOBCHANGE_VORTEX,
	GUILD = GameDef.QUEST_GUILD_CHAIN,
}
