/*
 * Reads the GameOpenTreasureBox reply in one pass: base fields first, then the quest result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>Reply of GameOpenTreasureBox: the spoils of the box as a quest result.</summary>
public class GameOpenTreasureBoxResponse : ServerWebResponse
{
	public SvQuestResultData result;

	public GameOpenTreasureBoxResponse()
	{
		__type = "GameOpenTreasureBox";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		StringBuilder sb = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
		// With no "result" key, result keeps its previous value. Nothing here calls SetException,
		// so a parse error escapes from the first MoveNext.
		if (dictionary.ContainsKey("result"))
		{
			ServerResponseParseHelper.ParseStruct_SvQuestResultData(dictionary, "result", ref result, ref sb);
		}
		yield break;
	}
}
