/*
 * Builds the call that completes a landmark build at once. Create calls the parameterless private
 * constructor, which binds the two factories as delegates, and then sets the private landmark id
 * and cp. These values are therefore fixed once Create returns. RequestFactory supplies
 * NetworkContext.commonURL, RequestFactory_Common writes both values as decimal text, and
 * ResponseFactory returns a GameImmediateBuildUserLandmarkResponse to read the reply.
 */
using UnityEngine;

/// <summary>
/// POST game/ImmediateBuildUserLandmark.do: finishes the landmark's build at once for cp gems.
/// </summary>
public class GameImmediateBuildUserLandmarkRequest : ServerWebRequestFunctions
{
	private long user_landmark_id;
	/// <summary>
	/// The gem amount stated by the client is sent as it is; nothing here computes or checks it.
	/// </summary>
	private int cp;

	private GameImmediateBuildUserLandmarkRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameImmediateBuildUserLandmarkRequest Create(long user_landmark_id, int cp)
	{
		var request = new GameImmediateBuildUserLandmarkRequest();
		request.user_landmark_id = user_landmark_id;
		request.cp = cp;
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
		// The path is appended without a separator, so the base must end with one.
		string stURL = stBaseURL + "game/ImmediateBuildUserLandmark.do";
		WWWForm form = new WWWForm();
		form.AddField("user_landmark_id", user_landmark_id.ToString());
		form.AddField("cp", cp.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameImmediateBuildUserLandmark",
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
		return new GameImmediateBuildUserLandmarkResponse();
	}
}
