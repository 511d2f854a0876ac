/*
 * Receives the end-of-battle result as a single SvGuildChainQuestResultData. ParseResponse fills
 * it through ServerResponseParseHelper, stepping that parser one MoveNext at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// [重要] End GameGuildChainEndQuestBattle
/// </summary>
public class GameGuildChainEndQuestBattleResponse : ServerWebResponse
{
	public SvGuildChainQuestResultData result;

	public GameGuildChainEndQuestBattleResponse()
	{
		// result starts as an empty object rather than null, so it is non-null even before
		// parsing.
		this.result = new SvGuildChainQuestResultData();
		this.__type = "GameGuildChainEndQuestBattle";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildChainEndQuestBattleResponse(dictionary, this);
		while (true)
		{
			try
			{
				// MoveNext is alone inside the try because C# forbids yield return inside a try
				// that has a catch; a parser exception goes to SetException and the walk stops.
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (Exception ex)
			{
				this.SetException(ex);
				yield break;
			}
			yield return e;
		}
		yield break;
	}
}
