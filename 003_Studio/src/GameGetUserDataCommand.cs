/*
 * Builds a parameterless form request to game/GetUserData.do on NetworkContext.commonURL, and a
 * response holding guild-member data, two ints, a long and a function-data object. The request
 * side only wires the factory delegates and sends an empty form marked as needing a session. The
 * response sets both object fields to new instances and the numbers to zero, so no field starts
 * null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class GameGetUserDataRequest : ServerWebRequestFunctions
{
	private GameGetUserDataRequest()
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	// GameGetUserData generator
	public static GameGetUserDataRequest Create()
	{
		return new GameGetUserDataRequest();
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
		string stURL = stBaseURL + "game/GetUserData.do";
		// The form is empty but still passed, so ServerWebRequest always receives a form object.
		WWWForm form = new WWWForm();
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetUserData",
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
		return new GameGetUserDataResponse();
	}
};

public class GameGetUserDataResponse : ServerWebResponse
{
	public SvGuildMember user_guild_data;
	public int user_id;
	public int friend_code;
	public long server_time;
	public SvGameFunctionData functions;
	
	public GameGetUserDataResponse()
	: base()
	{
		
		// Both object fields are created here, so code that reads user_guild_data or functions
		// after a partial parse gets an object unless the helper replaced it with null.
		user_guild_data = new SvGuildMember();
		user_id = 0;
		friend_code = 0;
		server_time = 0;
		functions = new SvGameFunctionData();
		__type = "GameGetUserData";
	}


	// GameGetUserData server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// A parse exception is passed to SetException and ends the loop. Fields not yet assigned
		// keep the defaults from the constructor.
		for( var en = ServerResponseParseHelper.ParseClass_GameGetUserDataResponse(dictionary, this) ; true ;)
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
