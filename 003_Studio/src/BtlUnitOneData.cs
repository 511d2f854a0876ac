/// <summary>
/// The battle parameters of one unit (hero or soldier) as the battle start hands them on;
/// an hp of 0 means no data was given.
/// </summary>
public class BtlUnitOneData
{
	public int lv;

	public int hp;

	public int atk;

	public float ship_atk_power;			// 船を攻撃する時の倍率

	public float ship_atk_speed;			// 船に対する攻撃速度倍率
}
