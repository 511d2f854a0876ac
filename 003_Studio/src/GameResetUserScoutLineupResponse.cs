/*
 * Holds the GameResetUserScoutLineup reply: the new scout items, the crew data that goes with
 * them, and reset_cp. All three are filled only by ServerResponseParseHelper's parse enumerator.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameResetUserScoutLineup: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameResetUserScoutLineupResponse : ServerWebResponse
{
	public SvUserScoutItemData[] scout_items;
	public SvUserCrewData[] scout_crew_datas;
	public int reset_cp;

	public GameResetUserScoutLineupResponse()
	{
		__type = "GameResetUserScoutLineup";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// MoveNext is the only call inside the try, since yield return cannot be there. An
		// exception is kept through SetException and stops parsing.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameResetUserScoutLineupResponse(dictionary, this); ; )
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
