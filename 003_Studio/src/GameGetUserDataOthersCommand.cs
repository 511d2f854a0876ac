/*
 * Sends one user_id as a form field to game/GetUserDataOthers.do on NetworkContext.commonURL, and
 * defines a response with two ints, a string and a long. Create stores the id, and
 * RequestFactory_Common writes it as decimal text. The request is marked as needing a session,
 * with the SIM server type. The response starts with zeros and String.Empty, so no field is null
 * before parsing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class GameGetUserDataOthersRequest : ServerWebRequestFunctions
{
	// exist params
	public int user_id;

	private GameGetUserDataOthersRequest(int user_id)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.user_id = user_id;
	}

	// GameGetUserDataOthers generator
	public static GameGetUserDataOthersRequest Create(int user_id)
	{
		return new GameGetUserDataOthersRequest(user_id);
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
		string stURL = stBaseURL + "game/GetUserDataOthers.do";
		WWWForm form = new WWWForm();
		
		// Sent as decimal text, so a user_id of 7 becomes "7" and a negative id keeps its minus
		// sign.
		form.AddField( "user_id", user_id.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetUserDataOthers",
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
		return new GameGetUserDataOthersResponse();
	}
};

public class GameGetUserDataOthersResponse : ServerWebResponse
{
	/// <summary>
	/// Separate from the request's user_id. This value comes only from parsing and starts at 0.
	/// </summary>
	public int user_id;
	public int guild_id;
	public string guild_name;
	public long server_time;
	
	public GameGetUserDataOthersResponse()
	: base()
	{
		user_id = 0;
		guild_id = 0;
		guild_name = String.Empty;
		server_time = 0;
		
		__type = "GameGetUserDataOthers";
	}


	// GameGetUserDataOthers server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Exceptions from the helper are recorded with SetException and stop the loop, so
		// guild_name can still be String.Empty after a failure.
		for( var en = ServerResponseParseHelper.ParseClass_GameGetUserDataOthersResponse(dictionary, this) ; true ;)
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
