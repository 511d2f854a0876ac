/*
 * Builds the session-bound POST to game/GetLeagueMenu.do with no form fields;
 * GameGetLeagueMenuResponse reads the reply into its pvp and ga members.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The PvP and grand arena league menus (term, league and rank of the player).
/// </summary>
public class GameGetLeagueMenuRequest : ServerWebRequestFunctions
{
	private GameGetLeagueMenuRequest()
	: base()
	{
		// The constructor is private, so instances come only from Create.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	// GameGetLeagueMenu generator
	public static GameGetLeagueMenuRequest Create()
	{
		return new GameGetLeagueMenuRequest();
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
		// stBaseURL is used as given, and the path is appended with no separator.
		string stURL = stBaseURL + "game/GetLeagueMenu.do";
		// The form is empty because the request carries no parameters.
		WWWForm form = new WWWForm();
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetLeagueMenu",
				funcs);
		// A session is required and the server type is SIM.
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
		// NetworkContext.commonURL is read each time a request is built.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	/// <summary>
	/// Each call returns a new reply object, so replies from separate requests are never shared.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetLeagueMenuResponse();
	}
};
