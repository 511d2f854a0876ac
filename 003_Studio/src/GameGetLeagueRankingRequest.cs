/*
 * Builds the session-bound POST to game/GetLeagueRanking.do with league_type, term_id, league_id
 * and sort_type as form fields. Create stores the four ints through the private constructor,
 * RequestFactory passes NetworkContext.commonURL to RequestFactory_Common, and ResponseFactory
 * supplies GameGetLeagueRankingResponse for the reply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The players of one league in one term, in the order given by sort_type.
/// </summary>
public class GameGetLeagueRankingRequest : ServerWebRequestFunctions
{
	// exist params
	public int league_type;
	/// <summary>
	/// These are read when the form is built, so a change made after Create is what gets sent.
	/// </summary>
	public int term_id;
	public int league_id;
	public int sort_type;

	private GameGetLeagueRankingRequest(int league_type, int term_id, int league_id, int sort_type)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.league_type = league_type;
		this.term_id = term_id;
		this.league_id = league_id;
		this.sort_type = sort_type;
	}

	// GameGetLeagueRanking generator
	public static GameGetLeagueRankingRequest Create(int league_type, int term_id, int league_id, int sort_type)
	{
		// No range check is made, so any int is sent as given.
		return new GameGetLeagueRankingRequest(league_type, term_id, league_id, sort_type);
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
		// stBaseURL is joined to the path with no separator added.
		string stURL = stBaseURL + "game/GetLeagueRanking.do";
		WWWForm form = new WWWForm();
		
		// The four fields go in this order as decimal text, so league_type 2, term_id 8, league_id
		// 4 and sort_type 1 send "2", "8", "4" and "1".
		form.AddField( "league_type", league_type.ToString() );
		form.AddField( "term_id", term_id.ToString() );
		form.AddField( "league_id", league_id.ToString() );
		form.AddField( "sort_type", sort_type.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetLeagueRanking",
				funcs);
		// A session is required and the server type is SIM, as in every game/ request here.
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
		// Only the base URL is chosen here; everything else comes from RequestFactory_Common.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetLeagueRankingResponse();
	}
};
