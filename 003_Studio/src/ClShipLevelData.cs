/// <summary>
/// A ship at one level (master table row, found by ship id and level): its model and objects.
/// </summary>
public class ClShipLevelData
{
	public DataTableKey key;

	public int level;
	public string base_mdl;
	public int[] base_obj;						// ClShipObjectData のID
	public int[] cannon;
}
