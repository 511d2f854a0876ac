/// <summary>
/// rental_state of a hero: NONE while not lent out; above it the hero is rented (1).
/// </summary>
public enum RENTAL_STATE
{
	NONE = 0,
}
