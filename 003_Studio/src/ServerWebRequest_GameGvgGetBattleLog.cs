/*
 * Fetches GvG battle logs for one guild and location starting at an offset. Create stores
 * guild_id, location_id and offset, and RequestFactory posts them to the battle-log endpoint under
 * NetworkContext.commonURL. The reply receives a log array and max_count through a stepwise parse
 * helper that ParseResponse drives, recording any exception with SetException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGvgGetBattleLogRequest : ServerWebRequestFunctions
{
	public int guild_id;
	public int location_id;
	/// <summary>
	/// Passed through as text. This code does no paging arithmetic or bounds check, so the caller
	/// chooses each offset.
	/// </summary>
	public int offset;
	private
	GameGvgGetBattleLogRequest(
		int guild_id,
		int location_id,
		int offset)
		: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_id = guild_id;
		this.location_id = location_id;
		this.offset = offset;
	}
	static public GameGvgGetBattleLogRequest Create(
		int guild_id,
		int location_id,
		int offset)
	{
		return new GameGvgGetBattleLogRequest(guild_id,
		                                      location_id,
		                                      offset);
	}
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// Concatenated directly, so the base URL needs its trailing separator.
		string strURL = stBaseURL + "game/GvgGetBattleLog.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("guild_id",guild_id.ToString());
		wwwForm.AddField("location_id",location_id.ToString());
		// All three ints are sent as decimal text in this order, and none of them is checked here.
		wwwForm.AddField("offset",offset.ToString());

		ServerWebRequest request = new ServerWebRequest(
			strURL,
			wwwForm,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GameGvgGetBattleLog",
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
		return new GameGvgGetBattleLogResponse();
	}
}

public class GameGvgGetBattleLogResponse : ServerWebResponse
{
	/// <summary>
	/// logs stays null until the helper assigns it, so callers must check for null after a failed
	/// parse. max_count then reads 0.
	/// </summary>
	public SvGvgBattleLog[] logs;
	public int max_count;
	public
	GameGvgGetBattleLogResponse()
	{
		logs = null;
		max_count = 0;
		__type = "GameGvgGetBattleLog";
	}
	override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext is guarded, because yield is not allowed inside a try with a catch. A
		// throw ends the parse through SetException.
		IEnumerator ite = ServerResponseParseHelper.ParseClass_GameGvgGetBattleLogResponse(dictionary, this);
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
