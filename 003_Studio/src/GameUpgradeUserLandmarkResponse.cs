/*
 * GameUpgradeUserLandmark reply with no fields of its own. ParseResponse steps the helper
 * enumerator, yielding it after each step, until it ends or throws.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameUpgradeUserLandmark: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameUpgradeUserLandmarkResponse : ServerWebResponse
{

	public GameUpgradeUserLandmarkResponse()
	{
		__type = "GameUpgradeUserLandmark";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameUpgradeUserLandmarkResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				// The exception is kept through SetException and parsing stops.
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
