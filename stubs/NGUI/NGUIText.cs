// Stand-in for NGUI's NGUIText (NGUI widget kit): shared text settings and a plain fixed-advance text metric; nothing is drawn.
using UnityEngine;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	public static int fontSize = 16;
	public static int rectWidth = 1000000;
	public static int rectHeight = 1000000;
	public static int maxLines = 0;
	public static Alignment alignment = Alignment.Left;

	/// <summary>Every glyph advances half the font size; wide (non-ASCII) glyphs a full font size.</summary>
	public static float GetGlyphWidth(int ch, int prev)
	{
		return ch < 0x100 ? fontSize * 0.5f : fontSize;
	}

	/// <summary>Size of the text wrapped at rectWidth: the widest line by the number of lines.</summary>
	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float maxX = 0f, x = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (c == '\n') { lines++; x = 0f; continue; }
			float w = GetGlyphWidth(c, i > 0 ? text[i - 1] : 0);
			if (x > 0f && x + w > rectWidth) { lines++; x = 0f; }
			x += w;
			if (x > maxX) maxX = x;
		}
		if (maxLines > 0 && lines > maxLines) lines = maxLines;
		return new Vector2(maxX, lines * fontSize);
	}
}
