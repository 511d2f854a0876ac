/*
 * Reports the outcome of a GvG battle. Twelve caller-supplied values are posted as form fields to
 * the end-battle endpoint, and the reply carries one quest result object. Create captures the
 * values, RequestFactory assembles the form from them later against NetworkContext.commonURL, and
 * ParseResponse fills the reply by stepping a parse helper, turning any exception into
 * SetException. The strings (HP lists, hero data, damage, fighting power and replay commands) are
 * forwarded as given, so their formats come from the caller and not from here.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGvgEndBattleRequest : ServerWebRequestFunctions
{
	public int location_id;
	public int attack_id;
	/// <summary>
	/// An int, not a bool, sent as its decimal text: passing 1 sends "1". No range is enforced
	/// here.
	/// </summary>
	public int is_success;
	public string enemy_ship_basic_facility_hp;
	public string enemy_ship_add_facility_hp;
	public string enemy_hero_data;
	public int battle_time;
	public string object_param;
	public string damage;
	public string fighting_power;
	public int get_point;
	public string replay_cmd;
	private
	GameGvgEndBattleRequest(
		int location_id,
		int attack_id,
		int is_success,
		string enemy_ship_basic_facility_hp,
		string enemy_ship_add_facility_hp,
		string enemy_hero_data,
		int battle_time,
		string object_param,
		string damage,
		string fighting_power,
		int get_point,
		string replay_cmd)
		: base()
	{
		// Only the factories are wired here. All twelve fields are read later, when RequestFactory
		// builds the form.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.location_id = location_id;
		this.attack_id = attack_id;
		this.is_success = is_success;
		this.enemy_ship_basic_facility_hp = enemy_ship_basic_facility_hp;
		this.enemy_ship_add_facility_hp = enemy_ship_add_facility_hp;
		this.enemy_hero_data = enemy_hero_data;
		this.battle_time = battle_time;
		this.object_param = object_param;
		this.damage = damage;
		this.fighting_power = fighting_power;
		this.get_point = get_point;
		this.replay_cmd = replay_cmd;
	}
	/// <summary>
	/// Arguments are forwarded by position to the private constructor. Swapping two neighbouring
	/// string arguments still compiles but sends each value under the other's field name.
	/// </summary>
	static public GameGvgEndBattleRequest Create(
		int location_id,
		int attack_id,
		int is_success,
		string enemy_ship_basic_facility_hp,
		string enemy_ship_add_facility_hp,
		string enemy_hero_data,
		int battle_time,
		string object_param,
		string damage,
		string fighting_power,
		int get_point,
		string replay_cmd)
	{
		return new GameGvgEndBattleRequest(location_id,
		                                   attack_id,
		                                   is_success,
		                                   enemy_ship_basic_facility_hp,
		                                   enemy_ship_add_facility_hp,
		                                   enemy_hero_data,
		                                   battle_time,
		                                   object_param,
		                                   damage,
		                                   fighting_power,
		                                   get_point,
		                                   replay_cmd);
	}
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// The base URL must already end with the separator, because nothing is inserted between
		// the two parts.
		string strURL = stBaseURL + "game/GvgEndBattle.do";
		WWWForm wwwForm = new WWWForm();
		// Fields are added in declaration order. Ints go through ToString and strings pass
		// unchanged, so an empty string is still added as a field.
		wwwForm.AddField("location_id",location_id.ToString());
		wwwForm.AddField("attack_id",attack_id.ToString());
		wwwForm.AddField("is_success",is_success.ToString());
		wwwForm.AddField("enemy_ship_basic_facility_hp",enemy_ship_basic_facility_hp);
		wwwForm.AddField("enemy_ship_add_facility_hp",enemy_ship_add_facility_hp);
		wwwForm.AddField("enemy_hero_data",enemy_hero_data);
		wwwForm.AddField("battle_time",battle_time.ToString());
		wwwForm.AddField("object_param",object_param);
		wwwForm.AddField("damage",damage);
		wwwForm.AddField("fighting_power",fighting_power);
		wwwForm.AddField("get_point",get_point.ToString());
		wwwForm.AddField("replay_cmd",replay_cmd);

		// The name string matches the __type set in the response constructor.
		ServerWebRequest request = new ServerWebRequest(
			strURL,
			wwwForm,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GameGvgEndBattle",
			funcs);
		request.sessionExist = true;
		request.ServerType = SERVER_TYPE.SIM;
		return request;
	}
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	/// <summary>
	/// Returns a fresh response each time, so one reply's data never carries into the next.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameGvgEndBattleResponse();
	}
}

public class GameGvgEndBattleResponse : ServerWebResponse
{
	public SvGuildChainQuestResultData result;
	public
	GameGvgEndBattleResponse()
	{
		// result starts as an empty instance rather than null, so it can be read even when parsing
		// stopped early.
		result = new SvGuildChainQuestResultData();
		__type = "GameGvgEndBattle";
	}
	override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// On an exception the loop stops after SetException, and whatever parts of result the
		// helper already filled are kept.
		IEnumerator ite = ServerResponseParseHelper.ParseClass_GameGvgEndBattleResponse(dictionary, this);
		while (true) {
			try {
				if (!ite.MoveNext()) {
					break;
				}
			} catch (Exception ex) {
				SetException(ex);
				break;
			}
			yield return ite;
		}
	}
}
