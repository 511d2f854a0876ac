/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvTreasureBoxData
{
	public int id;
	public int cost;
}
