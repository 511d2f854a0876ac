using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The power of the hero and ship that the player now shows in the guild.
/// </summary>
public class GameGuildUpdateMemberProfileResponse : ServerWebResponse
{
	public int hero_power;
	public int ship_power;

	public GameGuildUpdateMemberProfileResponse()
	{
		this.__type = "GameGuildUpdateMemberProfile";
	}

	/// <summary>
	/// Parse exceptions are stored with SetException instead of thrown.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildUpdateMemberProfileResponse(dictionary, this);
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
