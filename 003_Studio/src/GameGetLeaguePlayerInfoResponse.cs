/*
 * Holds one league player's reply: the last attack time, the history and three parties, all filled
 * by the helper this class steps.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetLeaguePlayerInfo: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetLeaguePlayerInfoResponse : ServerWebResponse
{
	public long last_attack_time;
	public SvUserLeagueData[] history;
	/// <summary>
	/// The three party arrays stay null unless the helper assigns them.
	/// </summary>
	public SvShipAllData[] party1;
	public SvShipAllData[] party2;
	public SvShipAllData[] party3;

	public GameGetLeaguePlayerInfoResponse()
	{
		__type = "GameGetLeaguePlayerInfo";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetLeaguePlayerInfoResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				// Errors are stored and end the loop rather than being thrown.
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
