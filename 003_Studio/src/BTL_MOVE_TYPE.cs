// How a unit moves.
public enum BTL_MOVE_TYPE
{
	JUMP,
	FLY,
}
