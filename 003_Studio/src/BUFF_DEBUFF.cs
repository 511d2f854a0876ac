// Buff or debuff.
public enum BUFF_DEBUFF
{
	BUFF,
	DEBUFF,
}
