/*
 * Builds the POST to game/RequestFriend.do. Create stores user_id and req_place. RequestFactory
 * forwards to RequestFactory_Common with NetworkContext.commonURL, which writes both values into a
 * form and wraps it in a ServerWebRequest. ResponseFactory makes the empty
 * GameRequestFriendResponse the reply is parsed into.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asks the user given by user_id to be a friend; req_place is where the request was made (GameDef.APOLLO_FRIEND_REQ_*).
/// </summary>
public class GameRequestFriendRequest : ServerWebRequestFunctions
{
	// exist params
	public int user_id;
	/// <summary>
	/// Public like user_id. Both are read only when the form is built, so changes after Create
	/// still reach it.
	/// </summary>
	public int req_place;

	/// <summary>
	/// Private, so instances come only from Create.
	/// </summary>
	private GameRequestFriendRequest(int user_id, int req_place)
	: base()
	{
		// Stores this object's factories in the base-class delegates; ResponseFactory is static
		// and needs no instance.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.user_id = user_id;
		this.req_place = req_place;
	}

	// GameRequestFriend generator
	public static GameRequestFriendRequest Create(int user_id, int req_place)
	{
		return new GameRequestFriendRequest(user_id, req_place);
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
		// The path is appended to stBaseURL with no separator.
		string stURL = stBaseURL + "game/RequestFriend.do";
		WWWForm form = new WWWForm();
		
		form.AddField( "user_id", user_id.ToString() );
		// Both values are always sent as decimal text: user_id 7 with req_place 2 gives "7" and
		// "2".
		form.AddField( "req_place", req_place.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameRequestFriend",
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
		// Fixes the base URL to NetworkContext.commonURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameRequestFriendResponse();
	}
};
