/*
 * Holds the league menu reply in pvp and ga; parsing steps the helper that fills them and stops at
 * its end or first exception.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetLeagueMenu: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetLeagueMenuResponse : ServerWebResponse
{
	public SvLeagueMenu pvp;
	public SvLeagueMenu ga;

	public GameGetLeagueMenuResponse()
	{
		__type = "GameGetLeagueMenu";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetLeagueMenuResponse(dictionary, this); ; )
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
			// Each step yields the helper's enumerator itself.
			yield return en;
		}
	}
}
