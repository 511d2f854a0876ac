/*
 * Builds the parameterless call to game/LuckywheelResultBoard.do. The private constructor, reached
 * only through Create, binds RequestFactory and ResponseFactory into the base delegates.
 * RequestFactory upgrades commonURL to https and hands it to RequestFactory_Common, which returns
 * an empty-form request with sessionExist set and the SIM server type.
 */
using UnityEngine;

public class GameLuckywheelResultBoardRequest : ServerWebRequestFunctions
{
	

	private GameLuckywheelResultBoardRequest ()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
	}

	public static GameLuckywheelResultBoardRequest Create ()
	{
		return new GameLuckywheelResultBoardRequest ();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/LuckywheelResultBoard.do";
		WWWForm www = new WWWForm();
		ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameLuckywheelResultBoard", funcs);
		to.sessionExist = true;
		to.ServerType = SERVER_TYPE.SIM;
		return to;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// RequestFactory_Common uses stBaseURL as given, and only this wrapper upgrades the
		// scheme. Calling RequestFactory_Common directly with an "http:" base keeps the http
		// scheme.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace( "http:", "https:"));
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameLuckywheelResultBoardResponse();
	}
}
