/*
 * Builds a parameterless form request to game/GetUserItem.do on NetworkContext.commonURL, whose
 * response object is a GameGetUserItemResponse. Create wires RequestFactory and ResponseFactory
 * into the base delegates, and RequestFactory supplies commonURL. RequestFactory_Common then sends
 * an empty form marked as needing a session, with the SIM server type.
 */
using UnityEngine;
using System.Security.Cryptography;
using Mono.Xml;

public class GameGetUserItemRequest : ServerWebRequestFunctions
{
	private GameGetUserItemRequest()
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	// GameGetUserItem generator
	public static GameGetUserItemRequest Create()
	{
		return new GameGetUserItemRequest();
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
		// Same path shape as the dbg item request but under game/, so both read the same base URL
		// and differ only in this prefix.
		string stURL = stBaseURL + "game/GetUserItem.do";
		WWWForm form = new WWWForm();
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetUserItem",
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
		return new GameGetUserItemResponse();
	}
};
