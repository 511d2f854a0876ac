/*
 * Builds the session-bound POST to game/GetLeaguePlayerInfo.do with league_type, user_id and
 * term_id as form fields. Create stores the three ints, RequestFactory supplies
 * NetworkContext.commonURL as the base, and GameGetLeaguePlayerInfoResponse parses the reply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One ranked player's league record and deck in the term given by term_id.
/// </summary>
public class GameGetLeaguePlayerInfoRequest : ServerWebRequestFunctions
{
	// exist params
	public int league_type;
	/// <summary>
	/// The fields are public and read when the request is built, so a change made after Create is
	/// still sent.
	/// </summary>
	public int user_id;
	public int term_id;

	private GameGetLeaguePlayerInfoRequest(int league_type, int user_id, int term_id)
	: base()
	{
		// Both delegates are bound to this instance, which is how the stored values reach the
		// form.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.league_type = league_type;
		this.user_id = user_id;
		this.term_id = term_id;
	}

	// GameGetLeaguePlayerInfo generator
	public static GameGetLeaguePlayerInfoRequest Create(int league_type, int user_id, int term_id)
	{
		return new GameGetLeaguePlayerInfoRequest(league_type, user_id, term_id);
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
		string stURL = stBaseURL + "game/GetLeaguePlayerInfo.do";
		WWWForm form = new WWWForm();
		
		// The three fields go in this order, each as decimal text, so league_type 1, user_id 500
		// and term_id 3 send "1", "500" and "3".
		form.AddField( "league_type", league_type.ToString() );
		form.AddField( "user_id", user_id.ToString() );
		form.AddField( "term_id", term_id.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetLeaguePlayerInfo",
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
		// The common URL is read at build time, not when Create runs.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetLeaguePlayerInfoResponse();
	}
};
