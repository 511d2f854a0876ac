/*
 * Builds the POST to game/ReceivePresent.do. Create is the only way to set the two private fields.
 * RequestFactory forwards to RequestFactory_Common with NetworkContext.commonURL, and that method
 * writes both fields into the form and wraps it in a ServerWebRequest. ResponseFactory gives the
 * empty GameReceivePresentResponse the reply is parsed into.
 */
using UnityEngine;

/// <summary>
/// POST game/ReceivePresent.do: receives the present user_present_id into the player's goods, or
/// with is_all 1 every present that has rewards.
/// </summary>
public class GameReceivePresentRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// A long, so ids past the int range still go through ToString intact.
	/// </summary>
	private long user_present_id;
	private int is_all;

	private GameReceivePresentRequest()
	{
		// Stores this object's two factory methods in the base-class delegates; the response one
		// is static and uses no instance state.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameReceivePresentRequest Create(long user_present_id, int is_all)
	{
		var request = new GameReceivePresentRequest();
		request.user_present_id = user_present_id;
		request.is_all = is_all;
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
		// stBaseURL and the path are joined with nothing between them, so the base must end where
		// the path can follow.
		string stURL = stBaseURL + "game/ReceivePresent.do";
		WWWForm form = new WWWForm();
		form.AddField("user_present_id", user_present_id.ToString());
		// Both fields are always added, whatever is_all holds, so the caller passes a
		// user_present_id even when asking for all.
		form.AddField("is_all", is_all.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameReceivePresent",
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
		// Fixes the base URL to NetworkContext.commonURL; any other base needs a direct call to
		// RequestFactory_Common.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameReceivePresentResponse();
	}
}
