// Priority of a motion.
public enum BTL_MOT_PRIO
{
	NORMAL,
	RESULT,
}
