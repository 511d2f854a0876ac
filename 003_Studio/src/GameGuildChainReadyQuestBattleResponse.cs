/*
 * Receives the data returned for the ready call: first and following round data, enemy position
 * and direction, current and end round, attack_id, used hero ids, helpers and save data.
 * ParseResponse fills it by stepping ServerResponseParseHelper's parser; an exception there goes
 * to SetException and parsing stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// [重要] End GameGuildChainReadyQuestBattle
/// </summary>
public class GameGuildChainReadyQuestBattleResponse : ServerWebResponse
{
	public SvGuildChainRoundData first_ships;
	public float enemy_pos_x;
	public float enemy_pos_y;
	public float enemy_dir;
	public int round;
	public int end_round;
	public int attack_id;
	/// <summary>
	/// The hero ids are long, unlike the int ids sent in the requests.
	/// </summary>
	public long[] used_hero_id_list;
	public SvFriendProfileData[] helper_list;
	public SvGuildChainSaveData save_data;
	public SvGuildChainRoundData[] follow_ships;

	public GameGuildChainReadyQuestBattleResponse()
	{
		// first_ships and save_data start as empty objects, while the three array fields start
		// null, so code reading this response should expect both kinds of default.
		this.first_ships = new SvGuildChainRoundData();
		this.enemy_pos_x = 0f;
		this.enemy_pos_y = 0f;
		this.enemy_dir = 0f;
		this.round = 0;
		this.end_round = 0;
		this.attack_id = 0;
		this.used_hero_id_list = null;
		this.helper_list = null;
		this.save_data = new SvGuildChainSaveData();
		this.follow_ships = null;
		this.__type = "GameGuildChainReadyQuestBattle";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildChainReadyQuestBattleResponse(dictionary, this);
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
