/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvShipData
{
	public int id;
	public int mass;
	public int speed;
	public float bounciness;
	public string ship_name;
	public int[] level_max;
	public int[] num_max;
	public SvShipLevelData[] level;
	public int color;
	public float fighting;
	public int drawing_id;
}
