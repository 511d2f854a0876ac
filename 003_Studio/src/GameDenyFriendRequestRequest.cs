/*
 * Sends game/DenyFriendRequest.do with one form field, user_id, over the session to the SIM server
 * type. Create stores the id, RequestFactory feeds NetworkContext.commonURL to
 * RequestFactory_Common, which builds the form and the request, and ResponseFactory supplies the
 * GameDenyFriendRequestResponse that reads the reply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns down the friend request of the user given by user_id.
/// </summary>
public class GameDenyFriendRequestRequest : ServerWebRequestFunctions
{
	// exist params
	public int user_id;

	private GameDenyFriendRequestRequest(int user_id)
	: base()
	{
		// Both delegates point at this instance's methods, so the request they build carries the
		// user_id stored below.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.user_id = user_id;
	}

	// GameDenyFriendRequest generator
	public static GameDenyFriendRequestRequest Create(int user_id)
	{
		return new GameDenyFriendRequestRequest(user_id);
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
		string stURL = stBaseURL + "game/DenyFriendRequest.do";
		WWWForm form = new WWWForm();
		
		// The id travels as decimal text, so user_id 1024 gives the field value "1024".
		form.AddField( "user_id", user_id.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameDenyFriendRequest",
				funcs);
		// Every game/ request in these files sets the same two flags: a session is needed and the
		// server type is SIM.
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
		// Only the base URL varies between callers of RequestFactory_Common, and here it is always
		// commonURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameDenyFriendRequestResponse();
	}
};
