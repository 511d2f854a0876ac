// Target kind; the names are the master data's strings.
public enum BTL_TGT_TYPE
{
	NONE,
	TGT_TYPE_0,
	UNIT,
	SOLDIER,
	HERO,
	RANGE_LONG,
	RANGE_CLOSE,
	FLY,
	HEAL,
	HEAL_UNIT,
	HEAL_SHIP,
	ANY,
	NUM,
}
