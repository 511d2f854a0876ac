/// <summary>
/// A ship object's weapon (master table row).
/// </summary>
public class ShipObjectWeaponData
{
	public DataTableKey key;

	public int attack;							// AttackData のID
	public float attack_frame;
	public float search_range_out;
	public SKILL_CONDITION condition_type;		// ATTACK_CHANGE: the hero's skill condition picks the attack
	public int condition_attack;				// AttackData のID used when the condition is met
}
