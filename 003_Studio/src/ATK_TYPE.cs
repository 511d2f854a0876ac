// Close or long range attack.
public enum ATK_TYPE
{
	NONE,
	NEAR,
	LONG,
}
