/*
 * Reads the GameReceiveUserAchievementItem reply: the common response fields first, then the
 * achievement in "next" when the reply has one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>Reply of GameReceiveUserAchievementItem: the achievement that follows the one received (next).</summary>
public class GameReceiveUserAchievementItemResponse : ServerWebResponse
{
	public SvAchievement next;

	public GameReceiveUserAchievementItemResponse()
	{
		__type = "GameReceiveUserAchievementItem";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		StringBuilder sb = new StringBuilder();
		// There is no try here, so an exception from either parse call leaves MoveNext instead of
		// going to SetException.
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
		// Without the key, next keeps whatever it held, which for a new instance is its default.
		if (dictionary.ContainsKey("next"))
		{
			ServerResponseParseHelper.ParseStruct_SvAchievement(dictionary, "next", ref next, ref sb);
		}
		yield break;
	}
}
