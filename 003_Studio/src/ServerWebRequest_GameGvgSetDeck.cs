/*
 * Posts one deck entry for a GvG location. Create stores the location, slot index, ship, hero and
 * sort strings, deck power and a clear value. RequestFactory posts them to the set-deck endpoint
 * under NetworkContext.commonURL, and the reply receives the updated deck and a defender array.
 * ParseResponse fills that reply by stepping a parse helper and records any exception with
 * SetException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGvgSetDeckRequest : ServerWebRequestFunctions
{
	public int location_id;
	/// <summary>
	/// index and clear are ints sent as decimal text, with no range check here.
	/// </summary>
	public int index;
	/// <summary>
	/// The ship, hero and sort strings are forwarded unchanged. This code does not split, join or
	/// check them.
	/// </summary>
	public string user_ship_id;
	public string user_hero_id;
	public string sort_index;
	public int deck_power;
	public int clear;
	private
	GameGvgSetDeckRequest(
		int location_id,
		int index,
		string user_ship_id,
		string user_hero_id,
		string sort_index,
		int deck_power,
		int clear)
		: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.location_id = location_id;
		this.index = index;
		this.user_ship_id = user_ship_id;
		this.user_hero_id = user_hero_id;
		this.sort_index = sort_index;
		this.deck_power = deck_power;
		this.clear = clear;
	}
	/// <summary>
	/// Arguments are forwarded by position. The three neighbouring string parameters can be swapped
	/// without a compile error, which would send each value under the wrong field name.
	/// </summary>
	static public GameGvgSetDeckRequest Create(
		int location_id,
		int index,
		string user_ship_id,
		string user_hero_id,
		string sort_index,
		int deck_power,
		int clear)
	{
		return new GameGvgSetDeckRequest(location_id,
		                                 index,
		                                 user_ship_id,
		                                 user_hero_id,
		                                 sort_index,
		                                 deck_power,
		                                 clear);
	}
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// Plain concatenation, so the base URL needs its trailing separator.
		string strURL = stBaseURL + "game/GvgSetDeck.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("location_id",location_id.ToString());
		wwwForm.AddField("index",index.ToString());
		wwwForm.AddField("user_ship_id",user_ship_id);
		wwwForm.AddField("user_hero_id",user_hero_id);
		wwwForm.AddField("sort_index",sort_index);
		wwwForm.AddField("deck_power",deck_power.ToString());
		// clear is sent as an ordinary field. Nothing here drops the other fields when it is set,
		// so every call sends all seven.
		wwwForm.AddField("clear",clear.ToString());

		ServerWebRequest request = new ServerWebRequest(
			strURL,
			wwwForm,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GameGvgSetDeck",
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
		return new GameGvgSetDeckResponse();
	}
}

public class GameGvgSetDeckResponse : ServerWebResponse
{
	/// <summary>
	/// update_deck starts as an empty instance and update_defenders as null. Only the array needs a
	/// null check if parsing did not set it.
	/// </summary>
	public SvGvGDefenseDeckData update_deck;
	public SvGvGDefender[] update_defenders;
	public
	GameGvgSetDeckResponse()
	{
		update_deck = new SvGvGDefenseDeckData();
		update_defenders = null;
		__type = "GameGvgSetDeck";
	}
	override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext sits in the try, because yield cannot be inside a try with a catch. A
		// throw is recorded by SetException and ends the parse.
		IEnumerator ite = ServerResponseParseHelper.ParseClass_GameGvgSetDeckResponse(dictionary, this);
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
