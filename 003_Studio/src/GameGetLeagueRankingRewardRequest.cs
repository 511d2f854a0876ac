/*
 * Builds the request for a league's ranking rewards: Create stores league_type and league_id, the
 * constructor points the base's request and response delegates at RequestFactory and
 * ResponseFactory, RequestFactory supplies NetworkContext.commonURL to RequestFactory_Common,
 * which posts both ids as form fields, and ResponseFactory makes the empty reply that the answer
 * is parsed into.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ranking rewards of the league given by league_id.
/// </summary>
public class GameGetLeagueRankingRewardRequest : ServerWebRequestFunctions
{
	// exist params
	public int league_type;
	public int league_id;

	private GameGetLeagueRankingRewardRequest(int league_type, int league_id)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.league_type = league_type;
		this.league_id = league_id;
	}

	// GameGetLeagueRankingReward generator
	public static GameGetLeagueRankingRewardRequest Create(int league_type, int league_id)
	{
		return new GameGetLeagueRankingRewardRequest(league_type, league_id);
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
		// The path is appended as is, with no separator added between it and stBaseURL.
		string stURL = stBaseURL + "game/GetLeagueRankingReward.do";
		WWWForm form = new WWWForm();
		
		// Both ids go as decimal text, e.g. league_type 2 and league_id 15 post the fields "2" and
		// "15".
		form.AddField( "league_type", league_type.ToString() );
		form.AddField( "league_id", league_id.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetLeagueRankingReward",
				funcs);
		// Every request built here is marked with sessionExist true and ServerType SIM, as the
		// other game requests in these files are.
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
		return new GameGetLeagueRankingRewardResponse();
	}
};
