/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvShipLevelData
{
	public int level_id;
	public int gold;
	public int req_drawings;
	public int time;
	public int[] obj_list;
	public int gold_max;
	public int food_max;
	public int plunder_gold_max;
	public int plunder_food_max;
}
