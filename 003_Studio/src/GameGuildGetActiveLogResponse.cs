/*
 * Reply holding the guild's logs, filled by the parse helper's enumerator, which ParseResponse
 * steps and hands on one step at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The guild's recent events.
/// </summary>
public class GameGuildGetActiveLogResponse : ServerWebResponse
{
	public SvGuildActiveLog[] logs;

	public GameGuildGetActiveLogResponse()
	{
		this.__type = "GameGuildGetActiveLog";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildGetActiveLogResponse(dictionary, this);
		while (true)
		{
			try
			{
				// Only MoveNext is guarded, because C# allows no yield return inside a try that
				// has a catch.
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
