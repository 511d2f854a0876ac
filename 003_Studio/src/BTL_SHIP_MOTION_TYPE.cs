// Ship motion.
public enum BTL_SHIP_MOTION_TYPE
{
	IDLE,
	MOVE,
}
