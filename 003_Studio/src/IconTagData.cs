/// <summary>
/// The icon tag of an item (master table row, found by item type and item id).
/// </summary>
public class IconTagData
{
	public DataTableKey key;

	public int sub_id;							// アイテムID
	public string icon_name;
}
