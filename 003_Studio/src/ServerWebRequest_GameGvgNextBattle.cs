/*
 * Asks for the next GvG battle. Create stores location_id, attack_id and replay_cmd, and
 * RequestFactory posts them to the next-battle endpoint under NetworkContext.commonURL. The reply
 * receives enemy ships, position and direction, name, a boss flag, round, attack id and victory
 * conditions. ParseResponse fills that reply by stepping a parse helper and catches any exception
 * into SetException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGvgNextBattleRequest : ServerWebRequestFunctions
{
	public int location_id;
	public int attack_id;
	/// <summary>
	/// Forwarded as given. Its format is neither built nor checked here.
	/// </summary>
	public string replay_cmd;
	private
	GameGvgNextBattleRequest(
		int location_id,
		int attack_id,
		string replay_cmd)
		: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.location_id = location_id;
		this.attack_id = attack_id;
		this.replay_cmd = replay_cmd;
	}
	static public GameGvgNextBattleRequest Create(
		int location_id,
		int attack_id,
		string replay_cmd)
	{
		return new GameGvgNextBattleRequest(location_id,
		                                    attack_id,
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
		// The base URL must end with the separator, because none is inserted.
		string strURL = stBaseURL + "game/GvgNextBattle.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("location_id",location_id.ToString());
		wwwForm.AddField("attack_id",attack_id.ToString());
		// The two ints are sent as decimal text and replay_cmd unchanged, in that order.
		wwwForm.AddField("replay_cmd",replay_cmd);

		ServerWebRequest request = new ServerWebRequest(
			strURL,
			wwwForm,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GameGvgNextBattle",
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
	public static ServerWebResponse ResponseFactory()
	{
		return new GameGvgNextBattleResponse();
	}
}

public class GameGvgNextBattleResponse : ServerWebResponse
{
	public SvShipAllData[] enemy_ships;
	public float enemy_pos_x;
	public float enemy_pos_y;
	public float enemy_dir;
	public string enemy_name;
	/// <summary>
	/// An int flag, not a bool, defaulting to 0.
	/// </summary>
	public int is_boss;
	public int round;
	/// <summary>
	/// The reply's attack_id is separate from the request's. It comes only from parsing and reads 0
	/// until then.
	/// </summary>
	public int attack_id;
	public SvVictoryCondition[] victory_conditions;
	public
	GameGvgNextBattleResponse()
	{
		enemy_ships = null;
		enemy_pos_x = 0f;
		enemy_pos_y = 0f;
		enemy_dir = 0f;
		enemy_name = string.Empty;
		is_boss = 0;
		round = 0;
		attack_id = 0;
		// Like enemy_ships, this starts null and stays so unless the helper assigns it.
		victory_conditions = null;
		__type = "GameGvgNextBattle";
	}
	override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext is in the try because yield is barred from a try with a catch. A throw
		// goes to SetException and stops the loop.
		IEnumerator ite = ServerResponseParseHelper.ParseClass_GameGvgNextBattleResponse(dictionary, this);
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
