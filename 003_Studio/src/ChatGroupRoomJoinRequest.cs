/*
 * Joins an existing group room on the chat server. Create stores chan and password, RequestFactory
 * picks NetworkContext.chatURL, and RequestFactory_Common posts both to ChatGroupRoomJoin.do as a
 * session-flagged CHAT request. The reply object from ResponseFactory reads group_room through
 * ServerResponseParseHelper, advancing the parser one step per MoveNext of its own iterator.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Enters the group room (channel) chan on the chat server, with its password.
/// </summary>
public class ChatGroupRoomJoinRequest : ServerWebRequestFunctions
{
	// exist params
	public int chan;
	public string password;

	private ChatGroupRoomJoinRequest(int chan, string password)
	: base()
	{
		// Both delegates are set here, so the request built and the reply made for it always
		// belong to this class.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.chan = chan;
		this.password = password;
	}

	// ChatGroupRoomJoin generator
	public static ChatGroupRoomJoinRequest Create(int chan, string password)
	{
		return new ChatGroupRoomJoinRequest(chan, password);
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
		string stURL = stBaseURL + "ChatGroupRoomJoin.do";
		WWWForm form = new WWWForm();
		
		// Only chan is converted to text; password is added as given.
		form.AddField( "chan", chan.ToString() );
		form.AddField( "password", password );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"ChatGroupRoomJoin",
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
		return new ChatGroupRoomJoinResponse();
	}
};

public class ChatGroupRoomJoinResponse : ServerWebResponse
{
	public SSvChatGroupRoom group_room;
	
	public ChatGroupRoomJoinResponse()
	: base()
	{
		// group_room begins as null, so a reply that never sets it leaves null for the caller.
		group_room = null;
		__type = "ChatGroupRoomJoin";
	}

	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// The try holds only MoveNext because C# rejects yield return inside a try with a catch.
		// On an exception SetException keeps it, and the loop ends with no further step.
		for( var en = ServerResponseParseHelper.ParseClass_ChatGroupRoomJoinResponse(dictionary, this) ; true ;)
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
