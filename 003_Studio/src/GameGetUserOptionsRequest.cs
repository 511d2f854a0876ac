/*
 * Builds the parameterless call to game/GetUserOptions.do. The private constructor, reached
 * through Create, binds RequestFactory and ResponseFactory into the base delegates. RequestFactory
 * uses commonURL without a scheme change, and RequestFactory_Common returns an empty-form request
 * flagged with sessionExist and the SIM server type.
 */
using UnityEngine;

public class GameGetUserOptionsRequest : ServerWebRequestFunctions
{
	

	private GameGetUserOptionsRequest ()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
	}

	public static GameGetUserOptionsRequest Create ()
	{
		return new GameGetUserOptionsRequest ();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/GetUserOptions.do";
		// The form has no fields, but a WWWForm object is still passed to the request.
		WWWForm www = new WWWForm();
		ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetUserOptions", funcs);
		to.sessionExist = true;
		to.ServerType = SERVER_TYPE.SIM;
		return to;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	/// <summary>
	/// Static, so the constructor can bind it without an instance. Each call returns a new response
	/// whose option member is already allocated.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetUserOptionsResponse();
	}
}
