using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The guilds that the player's waiting join requests went to; guild_member is the player's own row in each.
/// </summary>
public class GameGuildGetSentJoinRequestListResponse : ServerWebResponse
{
	public SvGuildSearchResult[] guild_data;

	public GameGuildGetSentJoinRequestListResponse()
	{
		this.__type = "GameGuildGetSentJoinRequestList";
	}

	/// <summary>
	/// Parse exceptions are stored with SetException instead of thrown.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildGetSentJoinRequestListResponse(dictionary, this);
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
