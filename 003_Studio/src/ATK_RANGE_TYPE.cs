// How far an attacker looks for targets.
public enum ATK_RANGE_TYPE
{
	NORMAL,
	MOVE_ALL_RANGE,
}
