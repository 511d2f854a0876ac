// Slots of PassiveParam.damage_cut_rate that PASSIVE_INDEX_DAMAGE has no name for
// (PASSIVE_TYPE.DAMAGE_CUT_RAM, _FLY_OBJECT, _NOT_FLY_OBJECT less DAMAGE_CUT_SHIP).
public enum PASSIVE_INDEX_DAMAGE_CUT
{
	RAM = 4,
	FLY_OBJECT = 5,
	NOT_FLY_OBJECT = 6,
}
