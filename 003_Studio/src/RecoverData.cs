/// <summary>
/// A recovery (master table row): its value, text and continue cost.
/// </summary>
public class RecoverData
{
	public DataTableKey key;

	public float val;
	public int param1;
	public string text;
	public int req_cp_continue;
}
