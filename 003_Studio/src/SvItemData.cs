/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvItemData
{
	public int category;
	public int id;
	public int num;
	public int max;
	public int total_num;
	public string param;
}
