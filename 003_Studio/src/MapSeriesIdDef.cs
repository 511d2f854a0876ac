/// <summary>
/// Map series ids (MapSeries) that the map screens ask for by name: the hard map (as MapHard)
/// and the treasure chest event map.
/// </summary>
public enum MapSeriesIdDef
{
	HARD = GameDef.MAP_SERIES_HARD,
	EVENT_CHEST = GameDef.MAP_SERIES_CHEST_EVENT,
}
