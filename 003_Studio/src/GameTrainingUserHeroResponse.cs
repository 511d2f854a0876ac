using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameTrainingUserHero (ours, as its request): the fields that ServerResponseParseHelper reads into it.</summary>
public class GameTrainingUserHeroResponse : ServerWebResponse
{

	public GameTrainingUserHeroResponse()
	{
		__type = "GameTrainingUserHero";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameTrainingUserHeroResponse(dictionary, this); ; )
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
