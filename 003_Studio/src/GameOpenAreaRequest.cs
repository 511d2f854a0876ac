/*
 * Builds the call that opens one sea area. The parameterless constructor binds the request and
 * response factories, and Create then sets the private area id. RequestFactory passes
 * NetworkContext.commonURL to RequestFactory_Common, which writes the id as decimal text.
 * ResponseFactory returns a GameOpenAreaResponse so the reply's area data can be read.
 */
using UnityEngine;

/// <summary>
/// POST game/OpenArea.do: opens the sea area of that id for the player; the reply brings the player's areas.
/// </summary>
public class GameOpenAreaRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// This id is an int, unlike the long ids used for heroes, crews and landmarks in the other
	/// calls.
	/// </summary>
	private int area_id;

	private GameOpenAreaRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameOpenAreaRequest Create(int area_id)
	{
		var request = new GameOpenAreaRequest();
		request.area_id = area_id;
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
		string stURL = stBaseURL + "game/OpenArea.do";
		WWWForm form = new WWWForm();
		// For example, an area_id of 7 is sent as the field area_id="7".
		form.AddField("area_id", area_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameOpenArea",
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameOpenAreaResponse();
	}
}
