/*
 * Builds a form request for ChatGroupRoomList.do on the chat base URL, and the response object
 * that takes the parsed reply. Create builds a request whose constructor puts RequestFactory and
 * ResponseFactory into the base class delegates. RequestFactory supplies NetworkContext.chatURL
 * and passes the work to RequestFactory_Common, which adds no form fields.
 * ChatGroupRoomListResponse starts with a null array and fills itself by stepping a parse helper,
 * turning any thrown exception into a SetException call.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class ChatGroupRoomListRequest : ServerWebRequestFunctions
{
	private ChatGroupRoomListRequest()
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	// ChatGroupRoomList generator
	public static ChatGroupRoomListRequest Create()
	{
		return new ChatGroupRoomListRequest();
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
		// Plain concatenation adds no separator, so a base of "X/" gives "X/ChatGroupRoomList.do",
		// while "X" would give "XChatGroupRoomList.do".
		string stURL = stBaseURL + "ChatGroupRoomList.do";
		WWWForm form = new WWWForm();
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"ChatGroupRoomList",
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
		return new ChatGroupRoomListResponse();
	}
};

public class ChatGroupRoomListResponse : ServerWebResponse
{
	public SSvChatGroupRoom[] group_room_array;
	
	
	public ChatGroupRoomListResponse()
	: base()
	{
		group_room_array = null;
		
		__type = "ChatGroupRoomList";
	}


	// ChatGroupRoomList server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// The helper enumerator is advanced inside the try, so a parse exception is stored through
		// SetException and ends the loop instead of escaping. The yield stays outside the try
		// because C# forbids yield return inside a try block that has a catch clause.
		for( var en = ServerResponseParseHelper.ParseClass_ChatGroupRoomListResponse(dictionary, this) ; true ;)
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
