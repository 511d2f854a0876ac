/*
 * Parses the quest battle reply in one iterator step: the first MoveNext performs every read and
 * nothing is yielded. Base fields come first, then the battle id, the enemy fleet's x, y and
 * direction, enemy_ships, friend_hero, victory_conditions and sp_ship_num. All reads go through
 * ServerResponseParseHelper with one shared StringBuilder.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Response of a started quest battle: the battle id, where the enemy fleet lies and its ships, the helper's hero, the victory conditions and the number of special treasure ships.
/// </summary>
public class GameStartQuestBattleResponse : ServerWebResponse
{
	public long quest_battle_id;
	public float enemy_pos_x;
	public float enemy_pos_y;
	public float enemy_dir;
	public SvShipAllData[] enemy_ships;
	public SvSoldierTeamObj friend_hero;
	public SvVictoryCondition[] victory_conditions;
	public int sp_ship_num;

	public GameStartQuestBattleResponse()
	{
		quest_battle_id = 0;
		enemy_pos_x = 0;
		enemy_pos_y = 0;
		enemy_dir = 0;
		enemy_ships = null;
		// The only start value that is not a default: friend_hero is a fresh object, so it is
		// never null before parsing.
		friend_hero = new SvSoldierTeamObj();
		victory_conditions = null;
		sp_ship_num = 0;
		this.__type = "GameStartQuestBattle";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		try
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
			ServerResponseParseHelper.ParseLong(dictionary, "quest_battle_id", ref quest_battle_id, ref sb);
			ServerResponseParseHelper.ParseFloat(dictionary, "enemy_pos_x", ref enemy_pos_x, ref sb);
			ServerResponseParseHelper.ParseFloat(dictionary, "enemy_pos_y", ref enemy_pos_y, ref sb);
			ServerResponseParseHelper.ParseFloat(dictionary, "enemy_dir", ref enemy_dir, ref sb);
			ServerResponseParseHelper.ParseStructArray_SvShipAllData(dictionary, "enemy_ships", ref enemy_ships, ref sb);
			ServerResponseParseHelper.ParseStruct_SvSoldierTeamObj(dictionary, "friend_hero", ref friend_hero, ref sb);
			ServerResponseParseHelper.ParseStructArray_SvVictoryCondition(dictionary, "victory_conditions", ref victory_conditions, ref sb);
			ServerResponseParseHelper.ParseInt(dictionary, "sp_ship_num", ref sp_ship_num, ref sb);
		}
		catch (System.Exception ex)
		{
			// The exception is recorded rather than thrown. Reads after the failing one never run,
			// so a bad enemy_dir, for example, leaves enemy_ships null and sp_ship_num 0.
			SetException(ex);
		}
		yield break;
	}
}
