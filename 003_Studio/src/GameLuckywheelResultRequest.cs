/*
 * Builds the call to game/LuckywheelResult.do with one integer parameter. Create stores playType
 * through the private constructor, which also binds RequestFactory and ResponseFactory into the
 * base delegates. RequestFactory upgrades commonURL to https, and RequestFactory_Common adds
 * playType to the form and returns a request with sessionExist set and the SIM server type.
 */
using System;
using UnityEngine;

public class GameLuckywheelResultRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Read when the request is built, so a change made after Create but before the delegate runs
	/// is sent.
	/// </summary>
	public Int32 playType;
	

	private GameLuckywheelResultRequest ( Int32 playType)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.playType = playType;
	}

	public static GameLuckywheelResultRequest Create ( Int32 playType)
	{
		return new GameLuckywheelResultRequest ( playType);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/LuckywheelResult.do";
		WWWForm www = new WWWForm();
		// Sent as decimal text, so 10 goes out as "10". No range check is made here, so any Int32
		// reaches the form.
		www.AddField( "playType", playType.ToString());
		ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameLuckywheelResult", funcs);
		to.sessionExist = true;
		to.ServerType = SERVER_TYPE.SIM;
		return to;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace( "http:", "https:"));
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameLuckywheelResultResponse();
	}
}
