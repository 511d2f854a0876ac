/*
 * Builds the POST to game/ResetUserDockyardLineup.do. Create sets the private menu value.
 * RequestFactory forwards to RequestFactory_Common with NetworkContext.commonURL, which writes
 * menu into a form and wraps it in a ServerWebRequest. ResponseFactory makes the empty
 * GameResetUserDockyardLineupResponse that receives the new lineup.
 */
using UnityEngine;

/// <summary>
/// POST game/ResetUserDockyardLineup.do: draws a new dockyard lineup for gems; menu is the reset campaign's menu (0: none).
/// </summary>
public class GameResetUserDockyardLineupRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Private and set only by Create, so it cannot change between Create and RequestFactory.
	/// </summary>
	private int menu;

	private GameResetUserDockyardLineupRequest()
	{
		// Both factories go into base-class delegates; ResponseFactory is static.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameResetUserDockyardLineupRequest Create(int menu)
	{
		var request = new GameResetUserDockyardLineupRequest();
		request.menu = menu;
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
		// stBaseURL and the path are joined with no separator.
		string stURL = stBaseURL + "game/ResetUserDockyardLineup.do";
		WWWForm form = new WWWForm();
		// Always sent, as decimal text: menu 0 goes out as "0".
		form.AddField("menu", menu.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameResetUserDockyardLineup",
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
		// Always uses NetworkContext.commonURL as the base.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameResetUserDockyardLineupResponse();
	}
}
