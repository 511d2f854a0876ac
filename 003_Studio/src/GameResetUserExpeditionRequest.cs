/*
 * Builds the POST to game/ResetUserExpedition.do, which carries no parameters. Create just makes
 * an instance. RequestFactory forwards to RequestFactory_Common with NetworkContext.commonURL, and
 * ResponseFactory makes the empty GameResetUserExpeditionResponse for the reply.
 */
using UnityEngine;

/// <summary>
/// POST game/ResetUserExpedition.do: starts the expedition over, using up one of its resets.
/// </summary>
public class GameResetUserExpeditionRequest : ServerWebRequestFunctions
{

	/// <summary>
	/// Private, so Create is the only way in.
	/// </summary>
	private GameResetUserExpeditionRequest()
	{
		// Stores both factories in base-class delegates; the response one is static and uses no
		// instance state.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameResetUserExpeditionRequest Create()
	{
		var request = new GameResetUserExpeditionRequest();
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
		// The path is appended to stBaseURL with no separator.
		string stURL = stBaseURL + "game/ResetUserExpedition.do";
		// No field is added, so the form goes out empty.
		WWWForm form = new WWWForm();
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameResetUserExpedition",
				funcs);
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
		// Fixes the base URL to NetworkContext.commonURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameResetUserExpeditionResponse();
	}
}
