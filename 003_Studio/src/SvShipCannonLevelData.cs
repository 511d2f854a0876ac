/// <summary>Server data: one level of a ship cannon, as ServerResponseParseHelper reads it.</summary>
public class SvShipCannonLevelData
{
	public int level_id;
}
