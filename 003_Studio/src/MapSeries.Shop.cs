/// <summary>
/// The map series ids (the MapSeries rows) that the campaigns name: EVENT is the event sea
/// (MapEvent's series 2); the history, boss challenge and drop revival series lie past the seas
/// that the map screens name (1 to 8 and the chest event's 10).
/// </summary>
public partial class MapSeries
{
	public enum MapSeriesId
	{
		EVENT = 2,
		HISTORY = 11,
		BOSS_CHALLENGE = 12,
		DROP_REVIVAL = 13,
	}
}
