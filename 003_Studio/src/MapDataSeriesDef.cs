/// <summary>
/// Map series ids of the map data: the job change vortex map (QUEST_TYPE.VORTEX).
/// </summary>
public enum MapDataSeriesDef
{
	JOBCHANGEVORTEX = QUEST_TYPE.VORTEX,
}
