/// <summary>
/// An attacker's damage multipliers by the defender's kind (BtlFunc.CalcAttackPowerRate):
/// per unit type for characters, one for ship objects and one for monsters; Init makes them
/// all neutral.
/// </summary>
public class AttackPowerRate
{
	public float[] unit_type_rate;				// UNIT_TYPE ごと

	public float ship_obj_rate;

	public float monster_rate;

	public void Init()
	{
		unit_type_rate = new float[(int)UNIT_TYPE.MAX];
		for( int i = 0; i < unit_type_rate.Length; i++ )
		{
			unit_type_rate[i] = 1.0f;
		}
		ship_obj_rate = 1.0f;
		monster_rate = 1.0f;
	}
}
