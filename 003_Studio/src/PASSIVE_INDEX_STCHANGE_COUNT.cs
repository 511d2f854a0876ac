// Index into BtlObject.m_st_change_count.
public enum PASSIVE_INDEX_STCHANGE_COUNT
{
	BARRIER,
}
