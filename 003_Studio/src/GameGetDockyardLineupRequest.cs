/*
 * Builds the session-bound POST to game/GetDockyardLineup.do with no form fields; Create returns a
 * fresh instance whose constructor has already wired both factories.
 */
using UnityEngine;

/// <summary>
/// POST game/GetDockyardLineup.do: the dockyard's lineup now, its premium lineup, when it is renewed and what a reset costs.
/// </summary>
public class GameGetDockyardLineupRequest : ServerWebRequestFunctions
{

	private GameGetDockyardLineupRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameGetDockyardLineupRequest Create()
	{
		// No state is stored, so one instance can build any number of identical requests.
		var request = new GameGetDockyardLineupRequest();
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
		// stBaseURL is joined to the path with no separator added.
		string stURL = stBaseURL + "game/GetDockyardLineup.do";
		// The form is empty because this request takes no parameters.
		WWWForm form = new WWWForm();
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetDockyardLineup",
				funcs);
		// A session is required and the server type is SIM.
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
		// The common URL is read at build time, not in Create.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetDockyardLineupResponse();
	}
}
