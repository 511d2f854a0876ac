/*
 * Requests the player's whole guild state with an empty, session-bound form. Create only wires the
 * factories. RequestFactory builds the post to GuildGetData against NetworkContext.commonURL, and
 * ResponseFactory supplies the typed GameGuildGetDataResponse that the reply is parsed into.
 */
using UnityEngine;

/// <summary>
/// Asks for the player's guild: its data, shop items, event campaigns, chain reward and GvG results and phase.
/// </summary>
public class GameGuildGetDataRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The constructor takes no arguments, so every instance builds the same request.
	/// </summary>
	private GameGuildGetDataRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameGuildGetDataRequest Create()
	{
		return new GameGuildGetDataRequest();
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GuildGetData.do";
		// No fields are sent, and no guild id either.
		WWWForm wwwForm = new WWWForm();
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildGetData", funcs);
		// The player's session is needed, and the call goes to SERVER_TYPE.SIM.
		result.sessionExist = true;
		result.ServerType = SERVER_TYPE.SIM;
		return result;
	}
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
	{
		// The base URL is read at call time, and the path is appended with no separator, so the
		// base must end in one.
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameGuildGetDataResponse ();
	}
}
