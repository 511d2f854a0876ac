/// <summary>
/// The friend point icon (the points a helper gives) and the 20pt tag of a named icon.
/// </summary>
public static partial class IconTagDef
{
	public const string FRIEND_POINT = "font_friend_point_icon";

	/// <summary>The 20pt icon tag of an icon name, as the fixed tags of this class are written.</summary>
	public static string Get_20(string icon_name)
	{
		return "<icon=" + icon_name + "_20>";
	}
}
