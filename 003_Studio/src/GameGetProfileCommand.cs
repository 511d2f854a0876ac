/*
 * Sends one user_id as a form field to game/GetProfile.do on NetworkContext.commonURL, and defines
 * a response that holds a single SvFriendProfileData. Create stores the id, and
 * RequestFactory_Common writes it as decimal text. The request is marked as needing a session,
 * with the SIM server type. The response builds its profile object up front, so user is non-null
 * before parsing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class GameGetProfileRequest : ServerWebRequestFunctions
{
	// exist params
	public int user_id;

	private GameGetProfileRequest(int user_id)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.user_id = user_id;
	}

	// GameGetProfile generator
	public static GameGetProfileRequest Create(int user_id)
	{
		return new GameGetProfileRequest(user_id);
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
		string stURL = stBaseURL + "game/GetProfile.do";
		WWWForm form = new WWWForm();
		
		// The int goes out as decimal text, so a user_id of 12345 is sent as "12345".
		form.AddField( "user_id", user_id.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetProfile",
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
		return new GameGetProfileResponse();
	}
};

public class GameGetProfileResponse : ServerWebResponse
{
	public SvFriendProfileData user;
	
	public GameGetProfileResponse()
	: base()
	{
		
		// Created before __type is set; the order has no effect because neither assignment reads
		// the other.
		user = new SvFriendProfileData();
		__type = "GameGetProfile";
	}


	// GameGetProfile server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// A parse exception is stored with SetException and stops iteration. user then keeps
		// whatever the helper had written so far.
		for( var en = ServerResponseParseHelper.ParseClass_GameGetProfileResponse(dictionary, this) ; true ;)
		{
			try {
				if(!en.MoveNext())
				{
					break;
				}
			}
			catch(System.Exception ex)
			{
		       	SetException(ex);
		       	break;
			}
			
			yield return en;
		}
	}
};
