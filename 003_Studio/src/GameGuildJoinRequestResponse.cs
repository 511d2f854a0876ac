using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// accept_flag is 1 when the guild took the player in at once, 0 when the request waits for the leader.
/// </summary>
public class GameGuildJoinRequestResponse : ServerWebResponse
{
	public int accept_flag;

	public GameGuildJoinRequestResponse()
	{
		this.__type = "GameGuildJoinRequest";
	}

	/// <summary>
	/// Parse exceptions are stored with SetException instead of thrown.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildJoinRequestResponse(dictionary, this);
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
				this.SetException(ex);
				yield break;
			}
			yield return e;
		}
		yield break;
	}
}
