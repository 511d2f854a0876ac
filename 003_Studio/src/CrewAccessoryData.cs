/// <summary>
/// A crew accessory (master table row, found by crew type and skill id).
/// </summary>
public class CrewAccessoryData
{
	public DataTableKey key;

	public int sub_id;							// スキルID
}
