/*
 * Reply holding the commands on sale and the running ones, filled as ParseResponse steps the parse
 * helper's enumerator and yields each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The guild commands on sale and the ones running now.
/// </summary>
public class GameGuildGetCommandShopLineupResponse : ServerWebResponse
{
	public SvGuildShopCommand[] lineup;
	public SvGuildCampagin[] active_commands;

	public GameGuildGetCommandShopLineupResponse()
	{
		this.__type = "GameGuildGetCommandShopLineup";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildGetCommandShopLineupResponse(dictionary, this);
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
				// A failed step is stored by SetException and ends the parse instead of throwing
				// to the caller.
				this.SetException(ex);
				yield break;
			}
			yield return e;
		}
		yield break;
	}
}
