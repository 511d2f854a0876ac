/// <summary>
/// The map series a quest belongs to (the MapSeries id): each opens its own map scene (the normal
/// map 1, the event map 2, the expedition 3, the travel 5, the hard map 6, the second maps 7 and
/// 8, as the map scenes name their series).
/// </summary>
public enum QUEST_TYPE
{
	NONE = 0,
	MAIN_N = 1,
	EVENT = 2,
	EXPEDITION = 3,
	EVENT_PICKUP = 4,
	TRAVEL = 5,
	MAIN_H = 6,
	SUB_2_N = 7,
	SUB_2_H = 8,
	VORTEX = 9,
	GUILD = 10,
}
