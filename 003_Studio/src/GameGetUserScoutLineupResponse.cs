/*
 * Holds the scout lineup reply and fills it by stepping a shared parse helper one move at a time.
 * If the helper throws, the exception is stored on the reply through SetException and parsing
 * stops.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetUserScoutLineup: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetUserScoutLineupResponse : ServerWebResponse
{
	public long refresh_unix_time;
	public SvUserScoutItemData[] scout_items;
	public SvUserCrewData[] scout_crew_datas;
	public SvUserPremiumItemData[] premium_items;
	public int is_renewed;
	public int reset_cp;

	public GameGetUserScoutLineupResponse()
	{
		__type = "GameGetUserScoutLineup";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// The loop has no condition of its own, so it ends only when the helper runs out or
		// throws.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetUserScoutLineupResponse(dictionary, this); ; )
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
			// The yield sits outside the try because C# forbids yield return inside a try that has
			// a catch.
			yield return en;
		}
	}
}
