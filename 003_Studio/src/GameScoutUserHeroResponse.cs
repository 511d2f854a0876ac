/*
 * GameScoutUserHero reply whose ParseResponse steps a helper enumerator, storing any parse
 * exception through SetException instead of throwing.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameScoutUserHero: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameScoutUserHeroResponse : ServerWebResponse
{
	public SvUserHeroData hero;

	public GameScoutUserHeroResponse()
	{
		__type = "GameScoutUserHero";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameScoutUserHeroResponse(dictionary, this); ; )
		{
			// Only MoveNext sits in the try, because C# forbids yield return inside a try that has
			// a catch.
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
