/*
 * Builds the call that sets the player's name. The parameterless constructor binds the request and
 * response factories as delegates, and Create then sets the private name. RequestFactory later
 * passes NetworkContext.commonURL to RequestFactory_Common, which writes the one field.
 * ResponseFactory returns a GameInputUserNameResponse for the reply.
 */
using UnityEngine;

/// <summary>
/// POST game/InputUserName.do: registers the player's name.
/// </summary>
public class GameInputUserNameRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The name is private and set only by Create, so it can't change between Create and the
	/// factory call.
	/// </summary>
	private string user_name;

	private GameInputUserNameRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameInputUserNameRequest Create(string user_name)
	{
		var request = new GameInputUserNameRequest();
		request.user_name = user_name;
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
		string stURL = stBaseURL + "game/InputUserName.do";
		WWWForm form = new WWWForm();
		// The name is sent exactly as given, with no trimming or checks here; a string field needs
		// no conversion.
		form.AddField("user_name", user_name);
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameInputUserName",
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
		return new GameInputUserNameResponse();
	}
}
