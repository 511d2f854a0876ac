/// <summary>
/// Values of the server's data.
/// </summary>
public class SvDef
{
	/// <summary>A flag as the server sends it, e.g. a quest's is_cleared.</summary>
	public enum BoolType
	{
		FALSE = 0,
		TRUE = 1,
	}
}
