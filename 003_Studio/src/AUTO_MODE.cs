// Battle auto play (saved as int under btl_skill_auto).
public enum AUTO_MODE
{
	OFF,
	ON,
}
