/// <summary>
/// A ship formation (master table row): its code name and first position.
/// </summary>
public class BtlShipFormationData
{
	public DataTableKey key;

	public string code_name;
	public float init_x;
	public float init_y;
}
