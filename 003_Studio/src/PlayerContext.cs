/*
 * Static player state, including a popup message list whose setter calls popupMessageDelegate.
 */
using System.Collections.Generic;

public class PlayerContext
{
	public static int userID = 0;
	public static string inviteInputCode = string.Empty;
	public static bool inviteInputEnabled = false;
	public static string invitePageURL = string.Empty;

	private static List<string> _popupMessage;
	public static System.Action popupMessageDelegate = null;
	public static List<string> popupMessage
	{
		get { return _popupMessage; }
		set
		{ 
			// Fires only when a different list is assigned and that list is non-empty; adding
			// items to the current list fires nothing.
			if(_popupMessage != value)
			{
				_popupMessage = value;
				if(_popupMessage != null && _popupMessage.Count > 0 && popupMessageDelegate != null)
				{
					popupMessageDelegate();
				}
			}
		}
	}
}
