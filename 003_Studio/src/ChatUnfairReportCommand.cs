/*
 * Posts one long identifier to ChatUnfairReport.do on the chat base URL, and defines a response
 * type with no data fields of its own. Create stores uniq_id, and RequestFactory_Common later
 * writes it into the form as text. The response records only its type name and any parse
 * exception.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class ChatUnfairReportRequest : ServerWebRequestFunctions
{
	// exist params
	public long uniq_id;

	private ChatUnfairReportRequest(long uniq_id)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.uniq_id = uniq_id;
	}

	// ChatUnfairReport generator
	public static ChatUnfairReportRequest Create(long uniq_id)
	{
		return new ChatUnfairReportRequest(uniq_id);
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
		string stURL = stBaseURL + "ChatUnfairReport.do";
		WWWForm form = new WWWForm();
		
		// The long is sent as decimal text, so 9000000000 becomes "9000000000"; values beyond int
		// range survive because the field is a long.
		form.AddField( "uniq_id", uniq_id.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"ChatUnfairReport",
				funcs);
		rqSys.sessionExist = true;
		rqSys.ServerType  = SERVER_TYPE.CHAT;
		return rqSys;
	}

	public ServerWebRequest RequestFactory(
			ServerResponseDelegate rspDelegate,
			ServerResponseDelegate rspErrDelegate,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
			ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
			ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.chatURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new ChatUnfairReportResponse();
	}
};

public class ChatUnfairReportResponse : ServerWebResponse
{
	
	public ChatUnfairReportResponse()
	: base()
	{
		// Same string as the name passed to the ServerWebRequest constructor above, so the request
		// and the response carry matching type names.
		__type = "ChatUnfairReport";
	}


	// ChatUnfairReport server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Exceptions from MoveNext are caught and handed to SetException, which ends the loop.
		// Normal completion ends it when MoveNext returns false.
		for( var en = ServerResponseParseHelper.ParseClass_ChatUnfairReportResponse(dictionary, this) ; true ;)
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
