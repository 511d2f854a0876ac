/*
 * Creates a group room on the chat server. Create stores chan, title and password, and the
 * constructor has already pointed the inherited delegates at this class's factories.
 * RequestFactory picks NetworkContext.chatURL, and RequestFactory_Common posts the three fields to
 * ChatGroupRoomCreate.do as a session-flagged CHAT request. ChatGroupRoomCreateResponse takes
 * group_room from the reply through ServerResponseParseHelper, one step per MoveNext.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Creates the group room (channel) chan with its title and password on the chat server and enters it; a room that stands already answers GROUP_ALREADY_ENTRIED (1803).
/// </summary>
public class ChatGroupRoomCreateRequest : ServerWebRequestFunctions
{
	// exist params
	public int chan;
	public string title;
	public string password;

	private ChatGroupRoomCreateRequest(int chan, string title, string password)
	: base()
	{
		// Both delegates are set in the private constructor, so every instance from Create is
		// ready to build its request and reply.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.chan = chan;
		this.title = title;
		this.password = password;
	}

	// ChatGroupRoomCreate generator
	public static ChatGroupRoomCreateRequest Create(int chan, string title, string password)
	{
		return new ChatGroupRoomCreateRequest(chan, title, password);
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
		string stURL = stBaseURL + "ChatGroupRoomCreate.do";
		WWWForm form = new WWWForm();
		
		// chan goes as decimal text, and title and password go as given.
		form.AddField( "chan", chan.ToString() );
		form.AddField( "title", title );
		form.AddField( "password", password );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"ChatGroupRoomCreate",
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
		return new ChatGroupRoomCreateResponse();
	}
};

public class ChatGroupRoomCreateResponse : ServerWebResponse
{
	public SSvChatGroupRoom group_room;
	
	public ChatGroupRoomCreateResponse()
	: base()
	{
		// group_room starts null and keeps that value unless the parser assigns it.
		group_room = null;
		__type = "ChatGroupRoomCreate";
	}

	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// C# allows no yield return inside a try with a catch, so only MoveNext is guarded. A
		// parse error goes to SetException and stops the loop.
		for( var en = ServerResponseParseHelper.ParseClass_ChatGroupRoomCreateResponse(dictionary, this) ; true ;)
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
