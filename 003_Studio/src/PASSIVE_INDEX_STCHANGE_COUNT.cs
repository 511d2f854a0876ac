// Index into BtlObject.m_st_change_count, which is indexed by STATUS_CHANGE_TYPE.
public enum PASSIVE_INDEX_STCHANGE_COUNT
{
	BARRIER = STATUS_CHANGE_TYPE.BARRIER,
}
