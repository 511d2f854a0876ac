using System.Text;

/// <summary>
/// Checks for text typed into an input field: characters the font cannot show (control
/// characters and surrogate pairs such as emoji) are not taken.
/// </summary>
public static class InputValidator
{
	/// <summary>
	/// UIInput.onValidate: the typed character, or 0 to refuse it.
	/// </summary>
	public static char OnValidate_HasCharacter(string text, int charIndex, char addedChar)
	{
		return IsShown(addedChar) ? addedChar : (char)0;
	}

	/// <summary>
	/// The text without the characters OnValidate_HasCharacter refuses (for pasted text).
	/// </summary>
	public static string Escape(string text)
	{
		if (text == null) return string.Empty;
		var sb = new StringBuilder(text.Length);
		foreach (char c in text) {
			if (IsShown(c)) sb.Append(c);
		}
		return sb.ToString();
	}

	private static bool IsShown(char c)
	{
		return !char.IsControl(c) && !char.IsSurrogate(c);
	}
}
