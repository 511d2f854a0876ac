// Kind of skill.
public enum BTL_SKILL_TYPE
{
	PASSIVE,
	ACTIVE,
	ACTIVE_SELF,
}
