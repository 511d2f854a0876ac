/// <summary>
/// The growth type (level table) ids; CREW is the table a crew grows by when no other is named.
/// </summary>
public enum GROWTH_TYPE
{
	CREW = 1,
}
