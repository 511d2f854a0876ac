// Kind of battle object.
public enum BTL_OBJ_TYPE
{
	CHARA,
	SHIP_OBJ,
	MONSTER,
	MOTHER_CANNON,
}
