/*
 * Parses the expedition battle reply in one step. The first MoveNext runs every read, base fields
 * first, and the iterator yields nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Response of a started expedition battle: the battle id, the enemy ships and the helper's hero.
/// </summary>
public class GameStartExpeditionBattleResponse : ServerWebResponse
{
	public long quest_battle_id;
	public SvShipAllData[] enemy_ships;
	public SvSoldierTeamObj friend_hero;

	public GameStartExpeditionBattleResponse()
	{
		quest_battle_id = 0;
		enemy_ships = null;
		// friend_hero starts as a fresh object, so it is non-null even if parsing stops early.
		friend_hero = new SvSoldierTeamObj();
		this.__type = "GameStartExpeditionBattle";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		try
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
			ServerResponseParseHelper.ParseLong(dictionary, "quest_battle_id", ref quest_battle_id, ref sb);
			ServerResponseParseHelper.ParseStructArray_SvShipAllData(dictionary, "enemy_ships", ref enemy_ships, ref sb);
			ServerResponseParseHelper.ParseStruct_SvSoldierTeamObj(dictionary, "friend_hero", ref friend_hero, ref sb);
		}
		catch (System.Exception ex)
		{
			// A throw skips the remaining reads, leaving their constructor values, and is stored
			// with SetException.
			SetException(ex);
		}
		yield break;
	}
}
