/*
 * Reads the reply to a paid battle continue: the base reply fields, then continue_num, all on the
 * first MoveNext, with any exception kept by SetException instead of thrown.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Response of a paid continue: how many continues the battle has had.
/// </summary>
public class GameNotifyBattleRecoveryResponse : ServerWebResponse
{
	public int continue_num;

	public GameNotifyBattleRecoveryResponse()
	{
		continue_num = 0;
		this.__type = "GameNotifyBattleRecovery";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		try
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
			ServerResponseParseHelper.ParseInt(dictionary, "continue_num", ref continue_num, ref sb);
		}
		catch (System.Exception ex)
		{
			SetException(ex);
		}
		// Nothing is yielded, so one MoveNext finishes the parse.
		yield break;
	}
}
