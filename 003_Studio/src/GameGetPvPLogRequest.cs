/*
 * Builds the request for the player's PvP attack and defence logs, which takes no parameters:
 * Create makes it, the constructor wires RequestFactory and ResponseFactory into the base's
 * delegates, and RequestFactory_Common posts an empty form to game/GetPvPLog.do under
 * NetworkContext.commonURL, with GameGetPvPLogResponse as the reply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's PvP attack and defence logs.
/// </summary>
public class GameGetPvPLogRequest : ServerWebRequestFunctions
{
	private GameGetPvPLogRequest()
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	// GameGetPvPLog generator
	public static GameGetPvPLogRequest Create()
	{
		return new GameGetPvPLogRequest();
	}
	
	// Common for both chat, game, and elements
	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		string stURL = stBaseURL + "game/GetPvPLog.do";
		// The form stays empty, but it is still handed to ServerWebRequest as every other request
		// here hands its own.
		WWWForm form = new WWWForm();
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetPvPLog",
				funcs);
		// These two are set after construction, on each request this method builds.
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetPvPLogResponse();
	}
};
