/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvItemJobChangeData
{
	public int rarity;
	public string icon_name;
	public string name;
	public string explanation;
	public int id;
}
