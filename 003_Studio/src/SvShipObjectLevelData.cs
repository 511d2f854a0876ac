/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvShipObjectLevelData
{
	public int hp;
	public int gold;
	public int atk;
	public int level_id;
}
