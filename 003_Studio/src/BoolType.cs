/// <summary>
/// A flag as the server sends it (0 or 1), e.g. a ship's is_new.
/// </summary>
public class BoolType
{
	public enum DEF
	{
		FALSE = 0,
		TRUE = 1,
	}
}
