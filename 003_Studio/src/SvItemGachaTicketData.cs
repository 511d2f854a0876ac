/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvItemGachaTicketData
{
	public string icon_name;
	public string name;
	public string explanation;
	public int item_category;
	public int item_id;
}
