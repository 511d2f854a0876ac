/// <summary>
/// A crew (master table row).
/// </summary>
public class ClCrewData
{
	public DataTableKey key;

	public string at_mdl_id;
}
