/*
 * Holds the GameScoutUserCrew reply, the one crew member obtained, filled by
 * ServerResponseParseHelper's parse enumerator.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameScoutUserCrew: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameScoutUserCrewResponse : ServerWebResponse
{
	public SvUserCrewData crew;

	public GameScoutUserCrewResponse()
	{
		__type = "GameScoutUserCrew";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// MoveNext is stepped inside the try and the yield stays outside, as C# requires. An
		// exception is stored through SetException and ends parsing.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameScoutUserCrewResponse(dictionary, this); ; )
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
