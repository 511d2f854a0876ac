/// <summary>
/// Six named color constants, valued zero through five in declared order.
/// </summary>
public enum ColorTypeDef
{
	NONE,
	GREEN,
	BLUE,
	RED,
	ALL,
	WHITE
}
