/*
 * Builds the request for the PvP ranking reward of the season that ended: Create stores is_first,
 * RequestFactory supplies NetworkContext.commonURL, RequestFactory_Common posts is_first to
 * game/GetPvPRewardInfo.do, and ResponseFactory makes the GameGetPvPRewardInfoResponse the answer
 * fills.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The PvP ranking reward of the season that ended; is_first 1 only asks for the next season's end.
/// </summary>
public class GameGetPvPRewardInfoRequest : ServerWebRequestFunctions
{
	// exist params
	public int is_first;

	private GameGetPvPRewardInfoRequest(int is_first)
	: base()
	{
		// The delegates point at this instance's RequestFactory, so it is the is_first stored on
		// this object that gets posted.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.is_first = is_first;
	}

	// GameGetPvPRewardInfo generator
	public static GameGetPvPRewardInfoRequest Create(int is_first)
	{
		return new GameGetPvPRewardInfoRequest(is_first);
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
		string stURL = stBaseURL + "game/GetPvPRewardInfo.do";
		WWWForm form = new WWWForm();
		
		// is_first goes as decimal text, so 1 posts "1" and 0 posts "0"; no other check is made on
		// the value here.
		form.AddField( "is_first", is_first.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetPvPRewardInfo",
				funcs);
		// As in the other requests here, sessionExist is true and ServerType is SIM.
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
		return new GameGetPvPRewardInfoResponse();
	}
};
