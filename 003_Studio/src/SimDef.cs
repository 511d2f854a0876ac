/// <summary>
/// Limits of the home port's ships.
/// </summary>
public static class SimDef
{
	public const int SHIP_LEVEL_MAX = 10;
}
