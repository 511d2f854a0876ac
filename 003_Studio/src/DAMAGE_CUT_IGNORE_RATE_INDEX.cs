// Index into PassiveParam.damage_cut_ignore_prob.
public enum DAMAGE_CUT_IGNORE_RATE_INDEX
{
	RATE_1,
	RATE_2,
}
