/*
 * Reply with the player's guild, its shop items, events, chain reward, the GvG term and season
 * results and guild_gvg_phase, all filled by the parse helper as ParseResponse steps it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's guild; guild_data stays null (or its guild_id 0) when the player is in none.
/// </summary>
public class GameGuildGetDataResponse : ServerWebResponse
{
	public SvGuildData guild_data;
	public SvGuildShopItem[] guild_shop_items;
	public SvCampaignData[] guild_event;
	public SvGuildRewardInfo guild_chain_reward;
	public SvGvGTermResult gvg_term_result;
	public SvGvGSeasonResult gvg_season_result;
	public int guild_gvg_phase;

	public GameGuildGetDataResponse()
	{
		this.__type = "GameGuildGetData";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildGetDataResponse(dictionary, this);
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
				// After SetException the parse stops at once, so the fields keep whatever was
				// filled before the failing step.
				this.SetException(ex);
				yield break;
			}
			yield return e;
		}
		yield break;
	}
}
