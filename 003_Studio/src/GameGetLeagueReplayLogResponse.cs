/*
 * Holds the league replay log reply; ParseResponse runs ServerResponseParseHelper's parser, which
 * fills replay_logs, and after each step yields the parser's enumerator object itself to its own
 * caller.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetLeagueReplayLog: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetLeagueReplayLogResponse : ServerWebResponse
{
	public SvLeagueReplayLog[] replay_logs;

	public GameGetLeagueReplayLogResponse()
	{
		__type = "GameGetLeagueReplayLog";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetLeagueReplayLogResponse(dictionary, this); ; )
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
