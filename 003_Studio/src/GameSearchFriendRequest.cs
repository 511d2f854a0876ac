/*
 * Builds the POST for game/SearchFriend.do carrying one friend_code. The private constructor wires
 * the factory delegates and stores the code. RequestFactory supplies NetworkContext.commonURL as
 * the base to RequestFactory_Common, which builds the URL and the one-field form and returns a
 * request with sessionExist and the SIM server type set. ResponseFactory returns the
 * GameSearchFriendResponse that the reply is parsed into.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Looks a player up by the friend code shown on their profile.
/// </summary>
public class GameSearchFriendRequest : ServerWebRequestFunctions
{
	// exist params
	public int friend_code;

	private GameSearchFriendRequest(int friend_code)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.friend_code = friend_code;
	}

	// GameSearchFriend generator
	public static GameSearchFriendRequest Create(int friend_code)
	{
		return new GameSearchFriendRequest(friend_code);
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
		string stURL = stBaseURL + "game/SearchFriend.do";
		WWWForm form = new WWWForm();
		
		// friend_code is public and is read here, so a change made after Create is what gets sent;
		// 1234 goes out as "1234".
		form.AddField( "friend_code", friend_code.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameSearchFriend",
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
		// RequestFactory_Common takes the base URL as a parameter, and this path always passes
		// commonURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameSearchFriendResponse();
	}
};
