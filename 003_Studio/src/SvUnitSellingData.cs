/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvUnitSellingData
{
	public int id;
	public int hero_price;
	public int crew_price;
}
