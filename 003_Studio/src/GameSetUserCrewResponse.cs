/*
 * GameSetUserCrew reply with no fields of its own. ParseResponse advances the helper enumerator
 * until it ends or throws, and a throw goes to SetException.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameSetUserCrew: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameSetUserCrewResponse : ServerWebResponse
{

	public GameSetUserCrewResponse()
	{
		__type = "GameSetUserCrew";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameSetUserCrewResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				// Stops after recording it, so later steps are skipped.
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
