/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvUserDockyardItemData
{
	public int index;
	public int lineup_id;
	public int param_id;
	public int item_type;
	public int dockyard_category_type;
	public int num;
	public int level;
	public int price;
	public int group_id;
	public int resource_type;
}
