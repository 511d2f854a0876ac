using Studio;

/// <summary>
/// One chat room as ChatViewController defines it: its category, the language key of its tab name,
/// its tab, its text colour and the message categories that it shows.
/// </summary>
public class ChatRoomData
{
	public ChatCategory cat_type;
	public string name_key;
	public int tab_index;
	public ChatColor.Type color;
	public string[] disp_cats;

	/// <summary>The tab name: the language entry name_key, given the channel number where it names one.</summary>
	public string GetRoomName(int chan)
	{
		return string.Format(Localization.Get(name_key), chan);
	}

	public bool IsDispOK(string cat)
	{
		return disp_cats != null && System.Array.IndexOf(disp_cats, cat) >= 0;
	}
}
