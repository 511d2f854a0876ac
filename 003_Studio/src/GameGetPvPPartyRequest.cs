/*
 * Builds the request for several players' PvP fleets: Create stores user_ids, RequestFactory uses
 * NetworkContext.commonURL, and RequestFactory_Common posts user_ids to game/GetPvPParty.do, the
 * reply being a GameGetPvPPartyResponse.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The PvP fleets of the players whose ids are given joined by "_".
/// </summary>
public class GameGetPvPPartyRequest : ServerWebRequestFunctions
{
	// exist params
	public string user_ids;

	private GameGetPvPPartyRequest(string user_ids)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.user_ids = user_ids;
	}

	// GameGetPvPParty generator
	public static GameGetPvPPartyRequest Create(string user_ids)
	{
		// Each call makes a new request object, so one object holds one id list.
		return new GameGetPvPPartyRequest(user_ids);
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
		string stURL = stBaseURL + "game/GetPvPParty.do";
		WWWForm form = new WWWForm();
		
		// The string is sent unchanged, neither split nor checked, so the caller joins the ids
		// with "_" itself, e.g. ids 12 and 34 go as "12_34".
		form.AddField( "user_ids", user_ids );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetPvPParty",
				funcs);
		// Like the other game requests here, it is marked sessionExist true with ServerType SIM.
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
		return new GameGetPvPPartyResponse();
	}
};
