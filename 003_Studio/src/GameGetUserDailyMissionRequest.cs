/*
 * Builds the request for the player's daily missions, which takes no parameters: the private
 * constructor binds RequestFactory and ResponseFactory to the base's delegates, Create returns a
 * new instance, and RequestFactory_Common posts an empty form to game/GetUserDailyMission.do, with
 * the reply parsed into a GameGetUserDailyMissionResponse.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's daily missions with their progress and rewards.
/// </summary>
public class GameGetUserDailyMissionRequest : ServerWebRequestFunctions
{
	private GameGetUserDailyMissionRequest()
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	// GameGetUserDailyMission generator
	public static GameGetUserDailyMissionRequest Create()
	{
		return new GameGetUserDailyMissionRequest();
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
		// The path is added to stBaseURL with no separator, so the base must end with the slash
		// the path needs.
		string stURL = stBaseURL + "game/GetUserDailyMission.do";
		WWWForm form = new WWWForm();
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetUserDailyMission",
				funcs);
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
		// RequestFactory fixes the base to NetworkContext.commonURL; RequestFactory_Common is
		// public too, so a different base can be given to it directly.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetUserDailyMissionResponse();
	}
};
