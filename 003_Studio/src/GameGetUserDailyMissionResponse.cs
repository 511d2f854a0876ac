/*
 * Holds the daily mission reply in missions; ParseResponse wraps ServerResponseParseHelper's
 * parser so that a step that throws is caught, stored by SetException and ends the parse.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetUserDailyMission: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetUserDailyMissionResponse : ServerWebResponse
{
	public SvDailyMission[] missions;

	public GameGetUserDailyMissionResponse()
	{
		__type = "GameGetUserDailyMission";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetUserDailyMissionResponse(dictionary, this); ; )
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
