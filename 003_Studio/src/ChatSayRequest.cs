/*
 * Posts one chat message. Create stores cat, chan, msg, world_id and target_id, RequestFactory
 * chooses NetworkContext.chatURL, and RequestFactory_Common sends all five as form text to
 * ChatSay.do as a session-flagged CHAT request. The reply has no fields of its own, so
 * ChatSayResponse only runs ServerResponseParseHelper's parser step by step and records any
 * failure.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Posts a message to the room cat (in the group room chan when cat is the channel category).
/// </summary>
public class ChatSayRequest : ServerWebRequestFunctions
{
	// exist params
	public string cat;
	public int chan;
	public string msg;
	public int world_id;
	public int target_id;

	private ChatSayRequest(string cat, int chan, string msg, int world_id, int target_id)
	: base()
	{
		// Both delegates point at this class, so building and answering the request need nothing
		// beyond the stored fields.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.cat = cat;
		this.chan = chan;
		this.msg = msg;
		this.world_id = world_id;
		this.target_id = target_id;
	}

	// ChatSay generator
	public static ChatSayRequest Create(string cat, int chan, string msg, int world_id, int target_id)
	{
		return new ChatSayRequest(cat, chan, msg, world_id, target_id);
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
		string stURL = stBaseURL + "ChatSay.do";
		WWWForm form = new WWWForm();
		
		// Every field is always sent, whatever cat is: the ints go as decimal text, and cat and
		// msg go as given.
		form.AddField( "cat", cat );
		form.AddField( "chan", chan.ToString() );
		form.AddField( "msg", msg );
		form.AddField( "world_id", world_id.ToString() );
		form.AddField( "target_id", target_id.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"ChatSay",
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
		return new ChatSayResponse();
	}
};

public class ChatSayResponse : ServerWebResponse
{

	
	public ChatSayResponse()
	: base()
	{

		__type = "ChatSay";
	}

	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext is in the try, since C# permits no yield return inside a try with a catch.
		// An exception is kept through SetException and ends the loop, and each step yields the
		// enumerator itself.
		for( var en = ServerResponseParseHelper.ParseClass_ChatSayResponse(dictionary, this) ; true ;)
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
