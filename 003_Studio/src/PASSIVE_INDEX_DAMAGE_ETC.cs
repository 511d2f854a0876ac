// Index into BtlObject.m_st_change_rate.
public enum PASSIVE_INDEX_DAMAGE_ETC
{
	RATE_RECOVERY,
}
