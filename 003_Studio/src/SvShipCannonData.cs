/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvShipCannonData
{
	public int id;
	public SvShipCannonLevelData[] level;
}
