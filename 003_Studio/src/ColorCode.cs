using UnityEngine;

/// <summary>
/// The game's text colours (ColorType, 0xRRGGBB) put on a string as an NGUI colour code
/// ("[rrggbb]text[-]") or on a label as its colour.
/// </summary>
public static class ColorCode
{
	public static string GetTextColorCode(this string text, ColorType type)
	{
		return string.Format("[{0}]{1}[-]", ((int)type).ToString("x6"), text);
	}

	public static void ApplyColor_String(ref string text, ColorType type)
	{
		text = GetTextColorCode(text, type);
	}

	public static void ApplyColor_Label(UILabel label, ColorType type)
	{
		int rgb = (int)type;
		label.color = new Color32((byte)(rgb >> 16 & 0xff), (byte)(rgb >> 8 & 0xff), (byte)(rgb & 0xff), 255);
	}
}
