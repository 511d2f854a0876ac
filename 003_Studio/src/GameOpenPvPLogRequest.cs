/*
 * Builds the POST to game/OpenPvPLog.do that marks defence logs as read. Create stores the ids,
 * and the constructor binds RequestFactory and ResponseFactory to the base's delegates.
 * RequestFactory passes NetworkContext.commonURL to RequestFactory_Common, which assembles the
 * form and the ServerWebRequest; GameOpenPvPLogResponse reads the reply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Marks the defence logs given by read_ids as read; the ids are sent joined by "_".
/// </summary>
public class GameOpenPvPLogRequest : ServerWebRequestFunctions
{
	// exist params
	public long[] read_ids;

	/// <summary>
	/// Private, so Create is the only entry point. The array is kept by reference, so edits made to
	/// it before RequestFactory_Common runs are what get sent.
	/// </summary>
	private GameOpenPvPLogRequest(long[] read_ids)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.read_ids = read_ids;
	}

	// GameOpenPvPLog generator
	public static GameOpenPvPLogRequest Create(long[] read_ids)
	{
		return new GameOpenPvPLogRequest(read_ids);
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
		string stURL = stBaseURL + "game/OpenPvPLog.do";
		WWWForm form = new WWWForm();
		
		// The ids travel as one underscore-joined value, e.g. {5, 12} becomes "5_12". A null array
		// makes string.Join throw.
		form.AddField( "read_ids", string.Join("_", read_ids) );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameOpenPvPLog",
				funcs);
		// The name "GameOpenPvPLog" passed above is the same string the reply sets as its __type.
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
		return new GameOpenPvPLogResponse();
	}
};
