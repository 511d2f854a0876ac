/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvCrewLevelData
{
	public int level_id;
	public int req_food;
	public int req_food_lv;
	public int req_food_fire;
}
