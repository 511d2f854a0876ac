/// <summary>
/// Number parsing of typed-in text.
/// </summary>
public static class StringExtension
{
	/// <summary>
	/// The whole number that the text holds, or default_value when it holds none.
	/// </summary>
	public static int ToInt(this string self, int default_value)
	{
		int value;
		if (int.TryParse(self, out value))
		{
			return value;
		}
		return default_value;
	}
}
