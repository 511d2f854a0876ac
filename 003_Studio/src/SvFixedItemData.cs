/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvFixedItemData
{
	public int slot_no;
	public SvItemData reward;
	public int is_fixed;
}
