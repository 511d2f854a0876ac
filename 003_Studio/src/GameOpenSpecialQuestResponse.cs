/*
 * Reads the reply that opens a special quest: the base reply fields, then quest_id, all on the
 * first MoveNext.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>Reply of GameOpenSpecialQuest: the quest now open (quest_id) and the player's data.</summary>
public class GameOpenSpecialQuestResponse : ServerWebResponse
{
	public int quest_id;

	public GameOpenSpecialQuestResponse()
	{
		__type = "GameOpenSpecialQuest";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// No try block wraps these calls, so a parse exception comes out of MoveNext to the
		// caller.
		StringBuilder sb = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
		ServerResponseParseHelper.ParseInt(dictionary, "quest_id", ref quest_id, ref sb);
		yield break;
	}
}
