/*
 * Posts a single location_id to the GvG clear-deck endpoint and receives defender updates and two
 * deck limits. Create stores the id, and RequestFactory builds the form later against
 * NetworkContext.commonURL. ParseResponse fills the reply through a stepwise parse helper,
 * recording any exception instead of throwing it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGvgClearDeckRequest : ServerWebRequestFunctions
{
	public int location_id;
	private
	GameGvgClearDeckRequest(
		int location_id)
		: base()
	{
		// The form is not built here. The stored delegates build it later from location_id as it
		// is at that time.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.location_id = location_id;
	}
	static public GameGvgClearDeckRequest Create(
		int location_id)
	{
		return new GameGvgClearDeckRequest(location_id);
	}
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// Concatenated with no separator check, so the base URL must end with the separator.
		string strURL = stBaseURL + "game/GvgClearDeck.do";
		WWWForm wwwForm = new WWWForm();
		// Sent as decimal text. Zero and negative ids pass through without any check.
		wwwForm.AddField("location_id",location_id.ToString());

		ServerWebRequest request = new ServerWebRequest(
			strURL,
			wwwForm,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GameGvgClearDeck",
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
		return new GameGvgClearDeckResponse();
	}
}

public class GameGvgClearDeckResponse : ServerWebResponse
{
	public SvGvGDefender[] update_defenders;
	public int defense_deck_limit;
	public int location_deck_limit;
	public
	GameGvgClearDeckResponse()
	{
		// update_defenders stays null unless the parse helper sets it. The two limits then read 0,
		// which looks the same as a real zero.
		update_defenders = null;
		defense_deck_limit = 0;
		location_deck_limit = 0;
		__type = "GameGvgClearDeck";
	}
	override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext sits in the try, because yield may not appear inside a try with a catch.
		// An exception goes to SetException and stops the parse.
		IEnumerator ite = ServerResponseParseHelper.ParseClass_GameGvgClearDeckResponse(dictionary, this);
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
