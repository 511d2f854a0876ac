/*
 * Requests the GvG map state without sending any inputs, so the form posted to the map endpoint
 * carries no fields. The reply gathers the phase, start and end times, two guild objects, the map,
 * the last access time, a help URL string and map logs. It is filled by a stepwise parse helper
 * that ParseResponse drives, recording any exception with SetException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGvgMapRequest : ServerWebRequestFunctions
{
	private
	GameGvgMapRequest()
		: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	/// <summary>
	/// Takes no arguments because the request carries no fields. Each call still yields a separate
	/// request object.
	/// </summary>
	static public GameGvgMapRequest Create()
	{
		return new GameGvgMapRequest();
	}
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string strURL = stBaseURL + "game/GvgMap.do";
		// An empty WWWForm is still passed to ServerWebRequest. No field is ever added to it.
		WWWForm wwwForm = new WWWForm();

		ServerWebRequest request = new ServerWebRequest(
			strURL,
			wwwForm,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GameGvgMap",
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
		return new GameGvgMapResponse();
	}
}

public class GameGvgMapResponse : ServerWebResponse
{
	public int phase_id;
	/// <summary>
	/// start_time, end_time and last_gvg_access are longs defaulting to 0L. This code does no
	/// conversion of them.
	/// </summary>
	public long start_time;
	public long end_time;
	public SvGvGGuild my_guild;
	public SvGvGGuild enmy_guild;
	public SvGvGMap map_data;
	public long last_gvg_access;
	public string help_url;
	public SvGvgMapUpdate[] map_logs;
	public
	GameGvgMapResponse()
	{
		phase_id = 0;
		start_time = 0L;
		end_time = 0L;
		// my_guild, enmy_guild and map_data start as empty instances, help_url as an empty string
		// and map_logs as null. Only map_logs needs a null check if the helper leaves it unset.
		my_guild = new SvGvGGuild();
		enmy_guild = new SvGvGGuild();
		map_data = new SvGvGMap();
		last_gvg_access = 0L;
		help_url = string.Empty;
		map_logs = null;
		__type = "GameGvgMap";
	}
	override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext is guarded, since yield cannot appear in a try with a catch. A throw is
		// recorded by SetException and ends parsing.
		IEnumerator ite = ServerResponseParseHelper.ParseClass_GameGvgMapResponse(dictionary, this);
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
