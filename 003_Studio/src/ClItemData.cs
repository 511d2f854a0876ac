/// <summary>
/// An item category (master table row): its name, icon, explanation and result kind.
/// </summary>
public class ClItemData
{
	public DataTableKey key;

	public ITEM_NAME_TYPE name_type;
	public string name_id;						// Localization のキー
	public string explanation_id;				// Localization のキー, "NONE"なら無し
	public int item_def_id;
	public string item_icon_name;
	public RESULT_ITEM_TYPE result_item_type;
}
