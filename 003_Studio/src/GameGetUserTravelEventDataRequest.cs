/*
 * Builds the session-bound travel event request, which sends no parameters. Create makes the
 * object, and its constructor points the request and response factory delegates at this class's
 * RequestFactory and ResponseFactory. Whoever invokes those delegates gets the ready
 * ServerWebRequest and an empty GameGetUserTravelEventDataResponse to parse the reply into.
 */
using UnityEngine;

/// <summary>
/// POST game/GetUserTravelEventData.do: the player's standing in the travel event: points, rank and the next reward.
/// </summary>
public class GameGetUserTravelEventDataRequest : ServerWebRequestFunctions
{

	/// <summary>
	/// The constructor is private, so Create is the only way to get an instance, and both factories
	/// are wired before any caller can reach it.
	/// </summary>
	private GameGetUserTravelEventDataRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameGetUserTravelEventDataRequest Create()
	{
		var request = new GameGetUserTravelEventDataRequest();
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
		// The path is appended with no separator, so the base URL must end in one. The form stays
		// empty because this endpoint takes no fields.
		string stURL = stBaseURL + "game/GetUserTravelEventData.do";
		WWWForm form = new WWWForm();
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetUserTravelEventData",
				funcs);
		// This flags the call as needing the player's session and routes it to SERVER_TYPE.SIM.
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
		// NetworkContext.commonURL is read when this factory runs, not when Create runs.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetUserTravelEventDataResponse();
	}
}
