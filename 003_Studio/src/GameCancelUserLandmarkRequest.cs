/*
 * Builds the request that posts user_landmark_id to game/CancelUserLandmark.do. Unlike the other
 * requests here, the constructor takes no arguments and Create sets the private field afterward,
 * so the id can only come in through Create. RequestFactory supplies NetworkContext.commonURL, and
 * RequestFactory_Common sends the form as a session-flagged SIM request answered by
 * GameCancelUserLandmarkResponse.
 */
using UnityEngine;

/// <summary>
/// POST game/CancelUserLandmark.do: stops the landmark's build; half the gold it cost comes back.
/// </summary>
public class GameCancelUserLandmarkRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The field is private, so nothing outside the class can change the id after Create. It is a
	/// long and goes in full as decimal text.
	/// </summary>
	private long user_landmark_id;

	private GameCancelUserLandmarkRequest()
	{
		// RequestFactory_Common reads user_landmark_id only when called, after Create has set it.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameCancelUserLandmarkRequest Create(long user_landmark_id)
	{
		var request = new GameCancelUserLandmarkRequest();
		request.user_landmark_id = user_landmark_id;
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
		string stURL = stBaseURL + "game/CancelUserLandmark.do";
		WWWForm form = new WWWForm();
		form.AddField("user_landmark_id", user_landmark_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameCancelUserLandmark",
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
		return new GameCancelUserLandmarkResponse();
	}
}
