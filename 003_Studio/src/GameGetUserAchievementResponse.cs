/*
 * Holds the achievement reply in achievements; ParseResponse keeps stepping
 * ServerResponseParseHelper's parser until it runs out or throws, and a throw is stored by
 * SetException, not rethrown.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetUserAchievement: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetUserAchievementResponse : ServerWebResponse
{
	public SvAchievement[] achievements;

	public GameGetUserAchievementResponse()
	{
		__type = "GameGetUserAchievement";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetUserAchievementResponse(dictionary, this); ; )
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
