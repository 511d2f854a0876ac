/*
 * Carries what the reply returns for a chain battle: enemy ships, their position and direction,
 * the round, attack_id and victory conditions. ParseResponse fills it by stepping
 * ServerResponseParseHelper's parser and passes any exception from it to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// [重要] End GameGuildChainNextQuestBattle
/// </summary>
public class GameGuildChainNextQuestBattleResponse : ServerWebResponse
{
	public SvShipAllData[] enemy_ships;
	public float enemy_pos_x;
	public float enemy_pos_y;
	public float enemy_dir;
	public int round;
	public int attack_id;
	public SvVictoryCondition[] victory_conditions;

	public GameGuildChainNextQuestBattleResponse()
	{
		// Any field the parser leaves unassigned keeps these defaults, with arrays null and
		// numbers zero.
		this.enemy_ships = null;
		this.enemy_pos_x = 0f;
		this.enemy_pos_y = 0f;
		this.enemy_dir = 0f;
		this.round = 0;
		this.attack_id = 0;
		this.victory_conditions = null;
		this.__type = "GameGuildChainNextQuestBattle";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGuildChainNextQuestBattleResponse(dictionary, this);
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
