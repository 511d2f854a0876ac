/*
 * Holds the guild's pending join requests: ParseResponse steps the helper enumerator that fills
 * members and passes each step on to its caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The applicants who wait for the guild's answer.
/// </summary>
public class GameGuildGetJoinRequestListResponse : ServerWebResponse
{
	public SvGuildMember[] members;

	public GameGuildGetJoinRequestListResponse()
	{
		this.__type = "GameGuildGetJoinRequestList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildGetJoinRequestListResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (Exception ex)
			{
				// A parse error is recorded on the response instead of reaching the caller.
				this.SetException(ex);
				yield break;
			}
			yield return e;
		}
		yield break;
	}
}
