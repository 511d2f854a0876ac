/*
 * Holds the dockyard lineup reply; the helper it steps receives this object and fills its fields.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetDockyardLineup: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetDockyardLineupResponse : ServerWebResponse
{
	/// <summary>
	/// These members start at their defaults, and the arrays stay null unless the helper assigns
	/// them.
	/// </summary>
	public long refresh_unix_time;
	public SvUserDockyardItemData[] dockyard_items;
	public SvUserPremiumItemData[] premium_items;
	public int is_renewed;
	public int reset_cp;

	public GameGetDockyardLineupResponse()
	{
		__type = "GameGetDockyardLineup";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Parsing stops at the helper's end or at its first exception.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetDockyardLineupResponse(dictionary, this); ; )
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
