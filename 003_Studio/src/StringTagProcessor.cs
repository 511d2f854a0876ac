using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Reads the tags of a text for UICustomLabel. An icon tag (&lt;icon=sprite_name&gt;) gives way to
/// blank space in the shown text, and its place is kept on the label so the icon can be put
/// there.
/// </summary>
public static class StringTagProcessor
{
	private const string ICON_SPACE = "   ";
	private static readonly Regex s_icon_tag = new Regex("<icon=([^>]*)>");

	/// <summary>
	/// The text to show. Icon tags are fixed once set, so nothing needs updating later and
	/// updatable_tag is empty.
	/// </summary>
	public static string Process(string str, UICustomLabel label, out string updatable_tag)
	{
		var places = new List<IconPlace>();
		string text = Replace(str, places);
		if (label != null) {
			label.m_placer = places.ToArray();
		}
		updatable_tag = string.Empty;
		return text;
	}

	/// <summary>
	/// The text to show for a tagged text, without keeping the icon places.
	/// </summary>
	public static string Translate(string str)
	{
		return Replace(str, new List<IconPlace>());
	}

	private static string Replace(string str, List<IconPlace> places)
	{
		var sb = new StringBuilder();
		int last = 0;
		foreach (Match m in s_icon_tag.Matches(str)) {
			sb.Append(str, last, m.Index - last);
			var place = new IconPlace();
			place.start_idx = sb.Length;
			place.replacer = m.Value;
			place.replace_str = m.Groups[1].Value;
			places.Add(place);
			sb.Append(ICON_SPACE);
			last = m.Index + m.Length;
		}
		sb.Append(str, last, str.Length - last);
		return sb.ToString();
	}
}
