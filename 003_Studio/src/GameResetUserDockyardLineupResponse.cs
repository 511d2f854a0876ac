/*
 * Holds the GameResetUserDockyardLineup reply: the new dockyard items and reset_cp. Both are
 * filled only by ServerResponseParseHelper's parse enumerator, not by code in this class.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameResetUserDockyardLineup: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameResetUserDockyardLineupResponse : ServerWebResponse
{
	public SvUserDockyardItemData[] dockyard_items;
	public int reset_cp;

	public GameResetUserDockyardLineupResponse()
	{
		__type = "GameResetUserDockyardLineup";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext is inside the try, because yield return may not be. An exception is kept
		// through SetException and stops the loop.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameResetUserDockyardLineupResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
