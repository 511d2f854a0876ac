/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvItemResourceTicketData
{
	public string name;
	public string explanation;
	public int item_category;
	public int item_id;
}
