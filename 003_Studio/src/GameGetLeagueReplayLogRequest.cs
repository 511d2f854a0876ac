/*
 * Builds the request for a league's replayable battles: Create is the only way in, as the
 * constructor is private; it keeps league_type and league_id, RequestFactory passes
 * NetworkContext.commonURL to RequestFactory_Common, which posts both as form fields to
 * game/GetLeagueReplayLog.do, and ResponseFactory gives the GameGetLeagueReplayLogResponse the
 * answer is parsed into.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The replayable battles of the league given by league_id.
/// </summary>
public class GameGetLeagueReplayLogRequest : ServerWebRequestFunctions
{
	// exist params
	public int league_type;
	public int league_id;

	private GameGetLeagueReplayLogRequest(int league_type, int league_id)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.league_type = league_type;
		this.league_id = league_id;
	}

	// GameGetLeagueReplayLog generator
	public static GameGetLeagueReplayLogRequest Create(int league_type, int league_id)
	{
		return new GameGetLeagueReplayLogRequest(league_type, league_id);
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
		// No separator is added, so the base URL has to end with the slash the path needs.
		string stURL = stBaseURL + "game/GetLeagueReplayLog.do";
		WWWForm form = new WWWForm();
		
		// The ids are sent as decimal text: league_type 1 and league_id 42 become "1" and "42".
		form.AddField( "league_type", league_type.ToString() );
		form.AddField( "league_id", league_id.ToString() );
		
		// The name given here is the same string the reply sets as its __type.
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetLeagueReplayLog",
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetLeagueReplayLogResponse();
	}
};
