/*
 * Builds the parameterless call to game/GetUserPreDownloadBonus.do. Create reaches the private
 * constructor, which binds RequestFactory and the static ResponseFactory into the base delegates.
 * RequestFactory forces the https scheme on commonURL, and RequestFactory_Common then builds an
 * empty-form request with sessionExist set and the SIM server type.
 */
using UnityEngine;

public class GameGetUserPreDownloadBonusRequest : ServerWebRequestFunctions
{
	

	private GameGetUserPreDownloadBonusRequest ()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
	}

	public static GameGetUserPreDownloadBonusRequest Create ()
	{
		return new GameGetUserPreDownloadBonusRequest ();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/GetUserPreDownloadBonus.do";
		WWWForm www = new WWWForm();
		ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetUserPreDownloadBonus", funcs);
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
		return new GameGetUserPreDownloadBonusResponse();
	}
}
