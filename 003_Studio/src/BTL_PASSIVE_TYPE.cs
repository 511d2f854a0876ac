// Passive kind of a skill.
public enum BTL_PASSIVE_TYPE
{
	NONE,
}
