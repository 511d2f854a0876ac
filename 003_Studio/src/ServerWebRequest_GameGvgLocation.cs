/*
 * Posts one location_id to the GvG location endpoint and receives location decks, two deck limits,
 * and a bonus color and value. Create stores the id, and RequestFactory later builds the form
 * against NetworkContext.commonURL. ParseResponse fills the reply by stepping a parse helper and
 * records any exception instead of throwing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGvgLocationRequest : ServerWebRequestFunctions
{
	public int location_id;
	private
	GameGvgLocationRequest(
		int location_id)
		: base()
	{
		// The form is built later by RequestFactory from location_id as it is at that time, not at
		// construction.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.location_id = location_id;
	}
	static public GameGvgLocationRequest Create(
		int location_id)
	{
		return new GameGvgLocationRequest(location_id);
	}
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// Simple concatenation, so the base URL must end with the separator.
		string strURL = stBaseURL + "game/GvgLocation.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("location_id",location_id.ToString());

		ServerWebRequest request = new ServerWebRequest(
			strURL,
			wwwForm,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GameGvgLocation",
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
		return new GameGvgLocationResponse();
	}
}

public class GameGvgLocationResponse : ServerWebResponse
{
	/// <summary>
	/// Starts null and stays null unless the helper assigns it, so readers need a null check.
	/// </summary>
	public SvGvGMenberDefenseData[] location_decks;
	public int defense_deck_limit;
	public int location_deck_limit;
	public int bonus_color;
	/// <summary>
	/// bonus_color defaults to 0 and bonus_value to 0f, so an unparsed reply reads zero for both.
	/// </summary>
	public float bonus_value;
	public
	GameGvgLocationResponse()
	{
		location_decks = null;
		defense_deck_limit = 0;
		location_deck_limit = 0;
		bonus_color = 0;
		bonus_value = 0f;
		__type = "GameGvgLocation";
	}
	override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// A yield cannot sit inside a try with a catch, so only MoveNext is wrapped. Exceptions go
		// to SetException and end the loop.
		IEnumerator ite = ServerResponseParseHelper.ParseClass_GameGvgLocationResponse(dictionary, this);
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
