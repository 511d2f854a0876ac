/*
 * Fetches the join requests the player has sent. The form is empty and no ids are passed, so the
 * request carries only the player's session. Create wires the factories, and the reply is parsed
 * into GameGuildGetSentJoinRequestListResponse.
 */
using UnityEngine;

/// <summary>
/// Asks for the join requests that the player has sent and that still wait.
/// </summary>
public class GameGuildGetSentJoinRequestListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The constructor takes no arguments, so Create gives identical requests each time.
	/// </summary>
	private GameGuildGetSentJoinRequestListRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameGuildGetSentJoinRequestListRequest Create()
	{
		return new GameGuildGetSentJoinRequestListRequest();
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GuildGetSentJoinRequestList.do";
		// The form is empty because this endpoint takes no fields. The path is appended with no
		// separator.
		WWWForm wwwForm = new WWWForm();
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildGetSentJoinRequestList", funcs);
		// The call needs the player's session and goes to SERVER_TYPE.SIM.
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
		// The base URL is taken from NetworkContext.commonURL when this runs.
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		// The typed response holds the list that the shared parse helper reads from the reply.
		return new GameGuildGetSentJoinRequestListResponse ();
	}
}
