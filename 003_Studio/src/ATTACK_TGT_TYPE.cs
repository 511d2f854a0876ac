// Kind of object an attack may hit.
public enum ATTACK_TGT_TYPE
{
	CHARA,
	SHIP,
	MONSTER,
	SHIP_OBJ,
	ALL,
}
