/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvMapHubData
{
	public string title_text;
	public int type;
	public int product_gold;
	public int product_food;
	public int area_id;
	public int hub_id;
}
