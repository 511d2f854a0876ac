/*
 * Guild search results land in guild_data, filled by the helper enumerator that ParseResponse
 * steps through.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The guilds that the search found.
/// </summary>
public class GameGuildSearchResponse : ServerWebResponse
{
	public SvGuildSearchResult[] guild_data;

	public GameGuildSearchResponse()
	{
		this.__type = "GameGuildSearch";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildSearchResponse(dictionary, this);
		while (true)
		{
			try
			{
				// Only MoveNext sits in the try, since C# forbids yield return inside a try that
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
