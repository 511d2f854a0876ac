/*
 * Packs a finished PvP battle into a session-bound POST to game/EndPvPBattle.do. Create copies its
 * fourteen arguments into public fields, and RequestFactory reads them only when the request is
 * built, so any field changed after Create but before that call is what gets sent. Numbers go as
 * decimal text and strings go as they are, with null sent as an empty value. The reply is parsed
 * by GameEndPvPBattleResponse.
 */
using UnityEngine;

/// <summary>
/// Request that ends a PvP battle: the result, what was got and defeated, and the replay and check strings.
/// </summary>
public class GameEndPvPBattleRequest : ServerWebRequestFunctions
{
	public long quest_battle_id;
	/// <summary>
	/// is_success is an int, not a bool, and reaches the server as that number's text, such as "1".
	/// </summary>
	public int is_success;
	public int point;
	public int gold;
	public int food;
	public int battle_time;
	/// <summary>
	/// The string fields are sent as given; nothing here builds or checks their content.
	/// </summary>
	public string replay_cmd;
	public string ship_id;
	public string ship_level;
	public string hero_id;
	public string hero_level;
	public string object_param;
	public string damage;
	public string fighting_power;

	private GameEndPvPBattleRequest(long quest_battle_id, int is_success, int point, int gold, int food, int battle_time, string replay_cmd, string ship_id, string ship_level, string hero_id, string hero_level, string object_param, string damage, string fighting_power)
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.quest_battle_id = quest_battle_id;
		this.is_success = is_success;
		this.point = point;
		this.gold = gold;
		this.food = food;
		this.battle_time = battle_time;
		this.replay_cmd = replay_cmd;
		this.ship_id = ship_id;
		this.ship_level = ship_level;
		this.hero_id = hero_id;
		this.hero_level = hero_level;
		this.object_param = object_param;
		this.damage = damage;
		this.fighting_power = fighting_power;
	}

	public static GameEndPvPBattleRequest Create(long quest_battle_id, int is_success, int point, int gold, int food, int battle_time, string replay_cmd, string ship_id, string ship_level, string hero_id, string hero_level, string object_param, string damage, string fighting_power)
	{
		return new GameEndPvPBattleRequest(quest_battle_id, is_success, point, gold, food, battle_time, replay_cmd, ship_id, ship_level, hero_id, hero_level, object_param, damage, fighting_power);
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		string url = NetworkContext.commonURL + "game/EndPvPBattle.do";

		WWWForm form = new WWWForm();
		// Fields are added in declaration order; each int or long goes through ToString, so gold
		// 1500 becomes "1500".
		form.AddField("quest_battle_id", this.quest_battle_id.ToString());
		form.AddField("is_success", this.is_success.ToString());
		form.AddField("point", this.point.ToString());
		form.AddField("gold", this.gold.ToString());
		form.AddField("food", this.food.ToString());
		form.AddField("battle_time", this.battle_time.ToString());
		// A null string is swapped for string.Empty, so each of these eight keys is always present
		// in the form, even when it was never set.
		form.AddField("replay_cmd", this.replay_cmd != null ? this.replay_cmd : string.Empty);
		form.AddField("ship_id", this.ship_id != null ? this.ship_id : string.Empty);
		form.AddField("ship_level", this.ship_level != null ? this.ship_level : string.Empty);
		form.AddField("hero_id", this.hero_id != null ? this.hero_id : string.Empty);
		form.AddField("hero_level", this.hero_level != null ? this.hero_level : string.Empty);
		form.AddField("object_param", this.object_param != null ? this.object_param : string.Empty);
		form.AddField("damage", this.damage != null ? this.damage : string.Empty);
		form.AddField("fighting_power", this.fighting_power != null ? this.fighting_power : string.Empty);

		ServerWebRequest cRequest = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameEndPvPBattle", funcs);
		// The request needs a session and targets the SIM server type, like the other game/
		// requests here.
		cRequest.sessionExist = true;
		cRequest.ServerType = SERVER_TYPE.SIM;
		return cRequest;
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameEndPvPBattleResponse();
	}
}
