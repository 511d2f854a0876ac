/*
 * Builds a parameterless form request to dbg/GetUserItem.do on NetworkContext.commonURL, and a
 * response that holds an SvItemData array. The request constructor takes nothing, so Create only
 * wires the two factory delegates, and RequestFactory_Common sends an empty WWWForm. The
 * response's items array starts null, and ParseResponse steps the matching parse helper, recording
 * any thrown exception through SetException.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class DbgGetUserItemRequest : ServerWebRequestFunctions
{
	private DbgGetUserItemRequest()
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	// DbgGetUserItem generator
	public static DbgGetUserItemRequest Create()
	{
		return new DbgGetUserItemRequest();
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
		string stURL = stBaseURL + "dbg/GetUserItem.do";
		// The form is still created and passed with no fields, so the ServerWebRequest constructor
		// always receives a non-null form.
		WWWForm form = new WWWForm();
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"DbgGetUserItem",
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
		return new DbgGetUserItemResponse();
	}
};

public class DbgGetUserItemResponse : ServerWebResponse
{
	public SvItemData[] items;
	
	
	public DbgGetUserItemResponse()
	: base()
	{
		// Null until the parse helper assigns it, so readers must check for null when parsing has
		// failed or has not run.
		items = null;
		
		__type = "DbgGetUserItem";
	}


	// DbgGetUserItem server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for( var en = ServerResponseParseHelper.ParseClass_DbgGetUserItemResponse(dictionary, this) ; true ;)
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
