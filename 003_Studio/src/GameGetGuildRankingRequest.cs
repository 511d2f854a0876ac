/*
 * Builds the session-bound POST to game/GetGuildRanking.do with page and ranking_id as form
 * fields. Create stores both ints, RequestFactory passes NetworkContext.commonURL to
 * RequestFactory_Common, and the reply is parsed by GameGetGuildRankingResponse.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The guild ranking given by ranking_id, from the page given by page.
/// </summary>
public class GameGetGuildRankingRequest : ServerWebRequestFunctions
{
	// exist params
	public int page;
	/// <summary>
	/// Both fields are public, so they can still be changed between Create and the moment the
	/// request is built.
	/// </summary>
	public int ranking_id;

	private GameGetGuildRankingRequest(int page, int ranking_id)
	: base()
	{
		// With the delegates wired here, each instance builds its request from its own field
		// values.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.page = page;
		this.ranking_id = ranking_id;
	}

	// GameGetGuildRanking generator
	public static GameGetGuildRankingRequest Create(int page, int ranking_id)
	{
		return new GameGetGuildRankingRequest(page, ranking_id);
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
		string stURL = stBaseURL + "game/GetGuildRanking.do";
		WWWForm form = new WWWForm();
		
		// page goes before ranking_id, so page 2 and ranking_id 5 send "2" and "5".
		form.AddField( "page", page.ToString() );
		form.AddField( "ranking_id", ranking_id.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetGuildRanking",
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetGuildRankingResponse();
	}
};
