/*
 * Builds the call that reports one finished round of a chain battle and asks for the next. The
 * parameterless constructor binds the request and response factories, and Create then fills
 * fourteen private fields, so all values are fixed once it returns. RequestFactory supplies
 * NetworkContext.commonURL, and RequestFactory_Common writes every field on each call: the numbers
 * as decimal text, and the pre-joined lists and figures as given. The reply is read into a
 * GameNextQuestBattleResponse, which carries the next round's battle id and enemy fleet.
 */
using UnityEngine;

/// <summary>
/// POST game/NextQuestBattle.do: ends one round of a chain battle and starts the next: the round, whether the fleet lives, the star condition, the ships and heroes defeated (lists joined by _), the items got, the time left and the battle's figures.
/// </summary>
public class GameNextQuestBattleRequest : ServerWebRequestFunctions
{
	private long quest_battle_id;
	private int enemy_round;
	/// <summary>
	/// This value is sent as an int, not a bool, so the form carries whatever number the caller
	/// passes.
	/// </summary>
	private int is_alive;
	private int star_condition;
	/// <summary>
	/// These strings are passed through untouched, so their format is entirely up to the caller;
	/// nothing here joins, splits or checks them.
	/// </summary>
	private string defeat_ship_id;
	private string defeat_ship_level;
	private string defeat_hero_id;
	private string defeat_hero_level;
	private int item_num;
	private int sp_item_num;
	private int battle_time;
	private string object_param;
	private string damage;
	private string fighting_power;

	private GameNextQuestBattleRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	/// <summary>
	/// Several neighbouring parameters share a type, so the arguments must follow the order of the
	/// field list; the compiler won't catch a swap.
	/// </summary>
	public static GameNextQuestBattleRequest Create(long quest_battle_id, int enemy_round, int is_alive, int star_condition, string defeat_ship_id, string defeat_ship_level, string defeat_hero_id, string defeat_hero_level, int item_num, int sp_item_num, int battle_time, string object_param, string damage, string fighting_power)
	{
		var request = new GameNextQuestBattleRequest();
		request.quest_battle_id = quest_battle_id;
		request.enemy_round = enemy_round;
		request.is_alive = is_alive;
		request.star_condition = star_condition;
		request.defeat_ship_id = defeat_ship_id;
		request.defeat_ship_level = defeat_ship_level;
		request.defeat_hero_id = defeat_hero_id;
		request.defeat_hero_level = defeat_hero_level;
		request.item_num = item_num;
		request.sp_item_num = sp_item_num;
		request.battle_time = battle_time;
		request.object_param = object_param;
		request.damage = damage;
		request.fighting_power = fighting_power;
		return request;
	}

	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		string stURL = stBaseURL + "game/NextQuestBattle.do";
		WWWForm form = new WWWForm();
		// The field names here are the keys the server receives, and they match the member names
		// one for one.
		form.AddField("quest_battle_id", quest_battle_id.ToString());
		form.AddField("enemy_round", enemy_round.ToString());
		form.AddField("is_alive", is_alive.ToString());
		form.AddField("star_condition", star_condition.ToString());
		form.AddField("defeat_ship_id", defeat_ship_id);
		form.AddField("defeat_ship_level", defeat_ship_level);
		form.AddField("defeat_hero_id", defeat_hero_id);
		form.AddField("defeat_hero_level", defeat_hero_level);
		form.AddField("item_num", item_num.ToString());
		form.AddField("sp_item_num", sp_item_num.ToString());
		form.AddField("battle_time", battle_time.ToString());
		form.AddField("object_param", object_param);
		form.AddField("damage", damage);
		form.AddField("fighting_power", fighting_power);
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameNextQuestBattle",
				funcs);
		rqSys.sessionExist = true;
		rqSys.ServerType  = SERVER_TYPE.SIM;
		return rqSys;
	}

	public ServerWebRequest RequestFactory(
			ServerResponseDelegate rspDelegate,
			ServerResponseDelegate rspErrDelegate,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
			ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameNextQuestBattleResponse();
	}
}
