/// <summary>
/// Indexed by a color value from 0 to 5; the stored number is that color's sort rank.
/// </summary>
public class SortColor
{
	public static int[] COLOR_TYPE_ORDER = new int[6] { 6, 5, 4, 2, 1, 3 };
}
