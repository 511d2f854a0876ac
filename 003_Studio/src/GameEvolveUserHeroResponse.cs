using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameEvolveUserHero (ours, as its request): the fields that ServerResponseParseHelper reads into it.</summary>
public class GameEvolveUserHeroResponse : ServerWebResponse
{

	public GameEvolveUserHeroResponse()
	{
		__type = "GameEvolveUserHero";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameEvolveUserHeroResponse(dictionary, this); ; )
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
