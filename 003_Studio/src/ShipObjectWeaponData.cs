/// <summary>
/// A ship object's weapon (master table row).
/// </summary>
public class ShipObjectWeaponData
{
	public DataTableKey key;

	public int attack;							// AttackData のID
	public float attack_frame;
	public float search_range_out;
}
