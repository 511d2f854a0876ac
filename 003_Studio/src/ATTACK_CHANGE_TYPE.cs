// The condition under which an attack hit changes.
public enum ATTACK_CHANGE_TYPE
{
	HP_HIGH,
	HP_LOW,
	PARALYSIS,
	POISON,
	BARRIER,
	BUFF,
	DEBUFF,
	HERO,
	SHIP,
	UNIT_TYPE,
	BTL_SHIP_TYPE,
	COLOR,
}
