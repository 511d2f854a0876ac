/*
 * Builds the POST to game/ReadFriend.do with one target value. Create forwards to the private
 * constructor, which stores target and binds RequestFactory and ResponseFactory to the base's
 * delegates. RequestFactory passes NetworkContext.commonURL to RequestFactory_Common, which builds
 * the form and a ServerWebRequest named "GameReadFriend", the same string GameReadFriendResponse
 * uses as its __type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Marks the friend list, the received requests or both (FriendWindow.ReadTarget) as read.
/// </summary>
public class GameReadFriendRequest : ServerWebRequestFunctions
{
	// exist params
	public int target;

	/// <summary>
	/// Private, so Create is the only entry point.
	/// </summary>
	private GameReadFriendRequest(int target)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.target = target;
	}

	// GameReadFriend generator
	public static GameReadFriendRequest Create(int target)
	{
		return new GameReadFriendRequest(target);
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
		string stURL = stBaseURL + "game/ReadFriend.do";
		WWWForm form = new WWWForm();
		
		// The target is sent as its decimal string.
		form.AddField( "target", target.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameReadFriend",
				funcs);
		// Each request built here is marked sessionExist and typed SIM.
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
		return new GameReadFriendResponse();
	}
};
