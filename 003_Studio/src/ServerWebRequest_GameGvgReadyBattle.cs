/*
 * Prepares a GvG battle for one location. Create stores location_id, and RequestFactory posts it
 * to the ready-battle endpoint under NetworkContext.commonURL. The reply receives first and follow
 * ships, enemy position and direction, rounds, an attack id, used hero and ship ids, save data,
 * stamina and bonus values. ParseResponse fills them through a stepwise parse helper and records
 * any exception with SetException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGvgReadyBattleRequest : ServerWebRequestFunctions
{
	public int location_id;
	private
	GameGvgReadyBattleRequest(
		int location_id)
		: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.location_id = location_id;
	}
	static public GameGvgReadyBattleRequest Create(
		int location_id)
	{
		return new GameGvgReadyBattleRequest(location_id);
	}
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// Concatenated without a separator check, so the base URL must end with one.
		string strURL = stBaseURL + "game/GvgReadyBattle.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("location_id",location_id.ToString());

		ServerWebRequest request = new ServerWebRequest(
			strURL,
			wwwForm,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GameGvgReadyBattle",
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
		return new GameGvgReadyBattleResponse();
	}
}

public class GameGvgReadyBattleResponse : ServerWebResponse
{
	/// <summary>
	/// first_ships is a single object created empty, while follow_ships is an array left null. Code
	/// reading the follow ships must check for null when parsing did not set them.
	/// </summary>
	public SvGuildChainRoundData first_ships;
	public float enemy_pos_x;
	public float enemy_pos_y;
	public float enemy_dir;
	public int round;
	public int end_round;
	public int attack_id;
	/// <summary>
	/// These id lists are long arrays, unlike the int ids used in the requests, and both start
	/// null.
	/// </summary>
	public long[] used_hero_id_list;
	public long[] used_ship_id_list;
	public SvGuildChainSaveData save_data;
	public SvGuildChainRoundData[] follow_ships;
	/// <summary>
	/// Both stamina values default to 0, so an unparsed reply shows 0 of 0.
	/// </summary>
	public int gvg_stamina;
	public int gvg_stamina_max;
	public int bonus_color;
	public float bonus_value;
	public
	GameGvgReadyBattleResponse()
	{
		first_ships = new SvGuildChainRoundData();
		enemy_pos_x = 0f;
		enemy_pos_y = 0f;
		enemy_dir = 0f;
		round = 0;
		end_round = 0;
		attack_id = 0;
		used_hero_id_list = null;
		used_ship_id_list = null;
		save_data = new SvGuildChainSaveData();
		follow_ships = null;
		gvg_stamina = 0;
		gvg_stamina_max = 0;
		bonus_color = 0;
		bonus_value = 0f;
		__type = "GameGvgReadyBattle";
	}
	override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// MoveNext alone is guarded, since yield may not sit inside a try with a catch. Exceptions
		// go to SetException and end parsing.
		IEnumerator ite = ServerResponseParseHelper.ParseClass_GameGvgReadyBattleResponse(dictionary, this);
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
