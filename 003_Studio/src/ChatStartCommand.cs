/*
 * Sends a single key value as a form field to ChatStart.do on the chat base URL, and defines the
 * response object that takes the parsed reply. The key given to Create is stored on the request
 * and read only when RequestFactory_Common builds the form. Changing the public field after Create
 * but before the factory runs therefore changes what is sent. The response holds a room array and
 * an int array, both null until parsing assigns them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class ChatStartRequest : ServerWebRequestFunctions
{
	// exist params
	public string key;

	private ChatStartRequest(string key)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.key = key;
	}

	// ChatStart generator
	public static ChatStartRequest Create(string key)
	{
		return new ChatStartRequest(key);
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
		string stURL = stBaseURL + "ChatStart.do";
		WWWForm form = new WWWForm();
		
		form.AddField( "key", key );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"ChatStart",
				funcs);
		// Marked as needing a session, like every request here except CommonGetUrl, which sets
		// this false.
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
		return new ChatStartResponse();
	}
};

public class ChatStartResponse : ServerWebResponse
{
	public SSvChatRoom[] room;
	public int[] black_list;
	
	
	public ChatStartResponse()
	: base()
	{
		room = null;
		black_list = null;
		
		__type = "ChatStart";
	}


	// ChatStart server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Each successful step yields the helper's enumerator object itself, not its Current
		// value. A thrown exception is recorded with SetException and stops iteration.
		for( var en = ServerResponseParseHelper.ParseClass_ChatStartResponse(dictionary, this) ; true ;)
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
