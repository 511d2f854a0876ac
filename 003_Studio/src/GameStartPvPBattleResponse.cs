/*
 * Holds the PvP battle start reply: pvp_battle_id starts at 0, and friend_hero and opponent_data
 * start as empty objects, until the parse helper fills them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameStartPvPBattleResponse : ServerWebResponse
{
	 public long pvp_battle_id;
	 public SvSoldierTeamObj friend_hero;
	 public SvPvPBattleData opponent_data;

	public GameStartPvPBattleResponse()
	{
		pvp_battle_id = 0;
		friend_hero = new SvSoldierTeamObj();
		opponent_data = new SvPvPBattleData();
		
		this.__type = "GameStartPvPBattle";
	}

	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator it = ServerResponseParseHelper.ParseClass_GameStartPvPBattleResponse(dictionary, this);
		while (true)
		{
			try
			{
				// MoveNext sits alone in the try because C# forbids yield return inside a try
				// block that has a catch clause.
				if (!it.MoveNext())
					break;
			}
			catch (Exception ex)
			{
				SetException(ex);
				break;	
			}
			yield return it;
		}
	}
}
