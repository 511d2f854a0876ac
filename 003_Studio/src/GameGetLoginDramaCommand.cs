/*
 * Builds a parameterless form request to game/GetLoginDrama.do on NetworkContext.commonURL, and a
 * response that holds a single string. Create wires the factory delegates and RequestFactory
 * supplies commonURL. RequestFactory_Common then sends an empty form marked as needing a session,
 * with the SIM server type. The response's drama_name starts as String.Empty, so it reads empty
 * rather than null when parsing leaves it unset.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class GameGetLoginDramaRequest : ServerWebRequestFunctions
{
	private GameGetLoginDramaRequest()
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	// GameGetLoginDrama generator
	public static GameGetLoginDramaRequest Create()
	{
		return new GameGetLoginDramaRequest();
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
		// Concatenated directly, so a base of "X/" gives "X/game/GetLoginDrama.do".
		string stURL = stBaseURL + "game/GetLoginDrama.do";
		WWWForm form = new WWWForm();
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetLoginDrama",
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
		return new GameGetLoginDramaResponse();
	}
};

public class GameGetLoginDramaResponse : ServerWebResponse
{
	public string drama_name;
	
	public GameGetLoginDramaResponse()
	: base()
	{
		drama_name = String.Empty;
		
		__type = "GameGetLoginDrama";
	}


	// GameGetLoginDrama server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Each successful step yields the helper enumerator itself. A thrown exception is passed
		// to SetException and ends the loop, leaving drama_name at whatever value it had reached.
		for( var en = ServerResponseParseHelper.ParseClass_GameGetLoginDramaResponse(dictionary, this) ; true ;)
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
