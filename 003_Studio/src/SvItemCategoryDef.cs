/// <summary>
/// Item categories of the server (GameDef.PRIZE_TYPE_*) that the map asks for: the tag keys of the
/// tag quest, and the boss a map hub shows as its balloon (a hero).
/// </summary>
public enum SvItemCategoryDef
{
	TAG_KEY = GameDef.PRIZE_TYPE_KEY,
	TRAVEL_BOSS = GameDef.PRIZE_TYPE_HERO,
}
