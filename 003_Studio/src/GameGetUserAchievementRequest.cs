/*
 * Builds the request for the player's achievements: it has no parameters, so Create simply makes
 * one, RequestFactory adds NetworkContext.commonURL as the base, RequestFactory_Common posts an
 * empty form to game/GetUserAchievement.do, and ResponseFactory returns the
 * GameGetUserAchievementResponse that takes the answer.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's achievements with their progress and rewards.
/// </summary>
public class GameGetUserAchievementRequest : ServerWebRequestFunctions
{
	private GameGetUserAchievementRequest()
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	// GameGetUserAchievement generator
	public static GameGetUserAchievementRequest Create()
	{
		// This class adds no fields of its own, so every instance builds the same request.
		return new GameGetUserAchievementRequest();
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
		string stURL = stBaseURL + "game/GetUserAchievement.do";
		WWWForm form = new WWWForm();
		
		// The name passed here matches the reply's __type, "GameGetUserAchievement".
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetUserAchievement",
				funcs);
		// Set after the constructor call, on each request this method builds.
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
		return new GameGetUserAchievementResponse();
	}
};
