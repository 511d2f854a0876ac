/// <summary>
/// The map series ids (the MapSeries rows, GameDef.MAP_SERIES_*) that the guild campaigns name:
/// the story seas (HISTORY), whose campaigns also cover the advent boss seas (BOSS_CHALLENGE), and
/// the drop revival, whose campaigns also cover the event seas. GameDef numbers no drop revival
/// series; it is taken as the next after the chest event's 10.
/// </summary>
public partial class MapSeries
{
	public enum MapSeriesId
	{
		HISTORY = GameDef.MAP_SERIES_NORMAL,
		EVENT = GameDef.MAP_SERIES_EVENT,
		BOSS_CHALLENGE = GameDef.MAP_SERIES_ADVENT,
		DROP_REVIVAL = GameDef.MAP_SERIES_CHEST_EVENT + 1,
	}
}
