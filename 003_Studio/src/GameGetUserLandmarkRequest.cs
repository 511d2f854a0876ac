/*
 * Builds the request for one of the player's landmarks as the server holds it now: Create makes
 * the instance and then sets the private user_landmark_id, RequestFactory_Common posts that id to
 * game/GetUserLandmark.do under NetworkContext.commonURL, and ResponseFactory makes the
 * GameGetUserLandmarkResponse the answer is read into.
 */
using UnityEngine;

/// <summary>
/// POST game/GetUserLandmark.do: the player's landmark of that id as the server holds it now (its build done or not).
/// </summary>
public class GameGetUserLandmarkRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Private and set only by Create, so code outside the class cannot change the id once the
	/// request exists.
	/// </summary>
	private long user_landmark_id;

	private GameGetUserLandmarkRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameGetUserLandmarkRequest Create(long user_landmark_id)
	{
		var request = new GameGetUserLandmarkRequest();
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
		string stURL = stBaseURL + "game/GetUserLandmark.do";
		WWWForm form = new WWWForm();
		// The long id goes as decimal text, e.g. 9000000001 posts "9000000001".
		form.AddField("user_landmark_id", user_landmark_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetUserLandmark",
				funcs);
		// Marked sessionExist true with ServerType SIM, like the other requests here.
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
		return new GameGetUserLandmarkResponse();
	}
}
