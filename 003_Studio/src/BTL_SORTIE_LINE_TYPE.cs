// Sortie line of a ship.
public enum BTL_SORTIE_LINE_TYPE
{
	FRONT,
	MIDDLE,
	BACK,
}
