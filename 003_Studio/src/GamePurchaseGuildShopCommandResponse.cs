using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The command bought, the commands running now and the campaign that the command set off.
/// </summary>
public class GamePurchaseGuildShopCommandResponse : ServerWebResponse
{
	public SvGuildShopCommand result;
	public SvGuildCampagin[] active_commands;
	public SvCampaignData occur_campaign;

	public GamePurchaseGuildShopCommandResponse()
	{
		this.__type = "GamePurchaseGuildShopCommand";
	}

	/// <summary>
	/// Parse exceptions are stored with SetException instead of thrown.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GamePurchaseGuildShopCommandResponse(dictionary, this);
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
