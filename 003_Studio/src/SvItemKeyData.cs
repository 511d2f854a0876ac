/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvItemKeyData
{
	public int item_category;
	public int item_id;
	public string name;
	public string explanation;
	public string icon_name;
}
