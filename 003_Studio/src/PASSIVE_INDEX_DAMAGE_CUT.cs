// Index into PassiveParam.damage_cut_rate.
public enum PASSIVE_INDEX_DAMAGE_CUT
{
	RAM,
	FLY_OBJECT,
	NOT_FLY_OBJECT,
}
