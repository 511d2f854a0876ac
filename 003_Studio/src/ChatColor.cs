using System.Collections.Generic;
using Studio;

/// <summary>
/// The text colours of the chat rooms and of item links, taken from ColorType's Chat_* colours and
/// written as NGUI colour codes ("[rrggbb]text[-]").
/// </summary>
public static class ChatColor
{
	public enum Type
	{
		System,
		Channel,
		All,
		Alliance,
		ItemLink,
	}

	private static Dictionary<Type, string> s_codes;

	public static void Setup()
	{
		if (s_codes != null)
		{
			return;
		}

		s_codes = new Dictionary<Type, string>()
		{
			{ Type.System, ToCode(ColorType.Chat_System) },
			{ Type.Channel, ToCode(ColorType.Chat_Channel) },
			{ Type.All, ToCode(ColorType.Chat_All) },
			{ Type.Alliance, ToCode(ColorType.Chat_Alliance) },
			{ Type.ItemLink, ToCode(ColorType.Chat_ItemLink) },
		};
	}

	public static string GetTextColorCode(string text, Type type)
	{
		Setup();
		return string.Format("[{0}]{1}[-]", s_codes[type], text);
	}

	private static string ToCode(ColorType color)
	{
		return ((int)color).ToString("x6");
	}
}
