/*
 * Asks the chat server for new messages and reads them into ChatGetMessageResponse.messages.
 * Create builds the request, RequestFactory picks NetworkContext.chatURL, and
 * RequestFactory_Common sends last_uid and chan as form text to ChatGetMessage.do as a
 * session-flagged CHAT request. ParseResponse steps through ServerResponseParseHelper's parser one
 * MoveNext at a time.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The messages posted after the message last_uid in the rooms the player is in, the group room chan among them.
/// </summary>
public class ChatGetMessageRequest : ServerWebRequestFunctions
{
	// exist params
	public long last_uid;
	public int chan;

	private ChatGetMessageRequest(long last_uid, int chan)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.last_uid = last_uid;
		this.chan = chan;
	}

	// ChatGetMessage generator
	public static ChatGetMessageRequest Create(long last_uid, int chan)
	{
		return new ChatGetMessageRequest(last_uid, chan);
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
		// Unlike the game requests, this path sits directly under the chat base URL with no
		// folder.
		string stURL = stBaseURL + "ChatGetMessage.do";
		WWWForm form = new WWWForm();
		
		// last_uid is a long and goes as its full decimal text, so ids beyond int range pass
		// unchanged.
		form.AddField( "last_uid", last_uid.ToString() );
		form.AddField( "chan", chan.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"ChatGetMessage",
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
		return new ChatGetMessageResponse();
	}
};

public class ChatGetMessageResponse : ServerWebResponse
{
	public SSvChatMessage[] messages;
	
	public ChatGetMessageResponse()
	: base()
	{
		// messages starts null, so code reading it must allow for a reply where it was never set.
		messages = null;
		__type = "ChatGetMessage";
	}

	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// MoveNext sits alone in the try because C# forbids yield return inside a try that has a
		// catch. An exception is kept by SetException and ends the loop, and each step yields the
		// helper's enumerator itself rather than its Current.
		for( var en = ServerResponseParseHelper.ParseClass_ChatGetMessageResponse(dictionary, this) ; true ;)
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
