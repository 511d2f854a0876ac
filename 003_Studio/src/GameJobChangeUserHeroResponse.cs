using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameJobChangeUserHero (ours, as its request): the fields that ServerResponseParseHelper reads into it.</summary>
public class GameJobChangeUserHeroResponse : ServerWebResponse
{

	public GameJobChangeUserHeroResponse()
	{
		__type = "GameJobChangeUserHero";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameJobChangeUserHeroResponse(dictionary, this); ; )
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
