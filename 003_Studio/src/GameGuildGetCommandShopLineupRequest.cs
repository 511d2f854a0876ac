/*
 * Requests the guild command shop lineup with an empty form, so no guild id is sent with it. The
 * constructor wires both factories. The response factory gives a
 * GameGuildGetCommandShopLineupResponse for the reply.
 */
using UnityEngine;

/// <summary>
/// Asks for the guild commands on sale and the ones running now.
/// </summary>
public class GameGuildGetCommandShopLineupRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The constructor is private and takes no arguments, so Create only wires the factory
	/// delegates.
	/// </summary>
	private GameGuildGetCommandShopLineupRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameGuildGetCommandShopLineupRequest Create()
	{
		return new GameGuildGetCommandShopLineupRequest();
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GuildGetCommandShopLineup.do";
		// The form is left empty on purpose because this endpoint takes no fields. The path is
		// appended with no separator.
		WWWForm wwwForm = new WWWForm();
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildGetCommandShopLineup", funcs);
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
		// NetworkContext.commonURL is read when the factory runs.
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameGuildGetCommandShopLineupResponse ();
	}
}
