using System.Collections.Generic;

/// <summary>
/// The items of one category that the player holds, by item id.
/// </summary>
public partial class UserDataManager
{
	/// <summary>
	/// The player's items of the category by item id; null when the player holds none of it.
	/// </summary>
	public static Dictionary<int, SvItemData> GetItemDatas( int category )
	{
		Dictionary<int, SvItemData> items;
		if ( s_items.TryGetValue( category, out items ) )
		{
			return items;
		}
		return null;
	}
}
