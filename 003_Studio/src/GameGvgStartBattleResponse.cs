/*
 * Holds the battle-start reply: enemy ship and victory-condition arrays, enemy position, direction
 * and name, a boss flag, round counters, the attack id, save data and a bonus. ParseResponse
 * drives ServerResponseParseHelper over the decoded dictionary and records any exception it throws
 * with SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameGvgStartBattleResponse : ServerWebResponse
{
	public SvShipAllData[]		enemy_ships;
	public float					enemy_pos_x;
	public float					enemy_pos_y;
	public float					enemy_dir;
	public string					enemy_name;
	public int					is_boss;
	public int					round;
	public int					end_round;
	public int					attack_id;
	public SvVictoryCondition[]	victory_conditions;
	public SvGuildChainSaveData		save_data;
	public int					bonus_color;
	public float					bonus_value;
	public GameGvgStartBattleResponse()
	{
		// Both arrays start null while save_data starts as a new object. Before parsing, save_data
		// is therefore the only reference field that can be used without a null check.
		enemy_ships			= null;
		enemy_pos_x			= 0;
		enemy_pos_y			= 0;
		enemy_dir			= 0;
		enemy_name			= String.Empty;
		is_boss			= 0;
		round				= 0;
		end_round			= 0;
		attack_id			= 0;
		victory_conditions	= null;
		save_data			= new SvGuildChainSaveData();
		bonus_color		= 0;
		bonus_value		= 0;
		__type			= "GameGvgStartBattle";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var e = ServerResponseParseHelper.ParseClass_GameGvgStartBattleResponse(dictionary,this);
		while(true)
		{
			try
			{
				if(!e.MoveNext())
					break;
			}
			catch (Exception exception) {
				Exception ex = exception;
				this.SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
