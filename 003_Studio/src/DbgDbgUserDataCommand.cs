/*
 * Builds a form request to dbg/DbgUserData.do on NetworkContext.commonURL that carries two strings
 * and two ints, and a response type that declares no data fields. Create stores all four values.
 * RequestFactory_Common adds them as fields named col, val1, val2 and cmd in that order,
 * converting the ints to decimal text and passing the strings as given. The response keeps only
 * its type name and any parse exception.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class DbgDbgUserDataRequest : ServerWebRequestFunctions
{
	// exist params
	public string col;
	public int val1;
	public int val2;
	public string cmd;

	private DbgDbgUserDataRequest(string col, int val1, int val2, string cmd)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.col = col;
		this.val1 = val1;
		this.val2 = val2;
		this.cmd = cmd;
	}

	// DbgDbgUserData generator
	public static DbgDbgUserDataRequest Create(string col, int val1, int val2, string cmd)
	{
		return new DbgDbgUserDataRequest(col, val1, val2, cmd);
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
		string stURL = stBaseURL + "dbg/DbgUserData.do";
		WWWForm form = new WWWForm();
		
		form.AddField( "col", col );
		// Ints are sent as decimal text, so a val1 of -5 becomes "-5" and a val2 of 10 becomes
		// "10".
		form.AddField( "val1", val1.ToString() );
		form.AddField( "val2", val2.ToString() );
		form.AddField( "cmd", cmd );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"DbgDbgUserData",
				funcs);
		// Needs an existing session and targets the SIM server type, the same pair the game
		// requests use.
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
		return new DbgDbgUserDataResponse();
	}
};

public class DbgDbgUserDataResponse : ServerWebResponse
{
	
	public DbgDbgUserDataResponse()
	: base()
	{
		__type = "DbgDbgUserData";
	}


	// DbgDbgUserData server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// A failure inside the helper is stored with SetException and ends iteration early.
		for( var en = ServerResponseParseHelper.ParseClass_DbgDbgUserDataResponse(dictionary, this) ; true ;)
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
