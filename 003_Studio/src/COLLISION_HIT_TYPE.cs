// What a move ran into.
public enum COLLISION_HIT_TYPE
{
	NO_HIT,
	OCEAN,
	SHIP,
}
