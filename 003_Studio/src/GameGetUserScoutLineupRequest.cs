/*
 * Builds the request for the scout board's lineup, which needs no parameters: Create makes an
 * instance, RequestFactory passes NetworkContext.commonURL to RequestFactory_Common, which posts
 * an empty form to game/GetUserScoutLineup.do, and ResponseFactory returns a
 * GameGetUserScoutLineupResponse for the answer.
 */
using UnityEngine;

/// <summary>
/// POST game/GetUserScoutLineup.do: the scout board's lineup: the scout items with their crews, the
/// premium items and the reset price.
/// </summary>
public class GameGetUserScoutLineupRequest : ServerWebRequestFunctions
{
	private GameGetUserScoutLineupRequest()
	{
		// The base's delegates are bound to this instance's methods, which is how its request and
		// reply get made.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameGetUserScoutLineupRequest Create()
	{
		var request = new GameGetUserScoutLineupRequest();
		return request;
	}

	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		string stURL = stBaseURL + "game/GetUserScoutLineup.do";
		// The form carries no fields, so the request is told apart only by its path and name.
		WWWForm form = new WWWForm();
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetUserScoutLineup",
				funcs);
		// Set on each built request: sessionExist true and ServerType SIM.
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetUserScoutLineupResponse();
	}
}
