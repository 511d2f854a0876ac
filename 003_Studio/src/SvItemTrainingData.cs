/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvItemTrainingData
{
	public string icon_s_name;
	public string name;
	public string explanation;
	public int rarity;
	public int item_category;
	public int item_id;
}
