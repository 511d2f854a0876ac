/*
 * Builds the POST for game/UpgradeUserLandmark.do with a single user_landmark_id. The private
 * constructor wires the factory delegates and Create stores the id. RequestFactory supplies
 * NetworkContext.commonURL to RequestFactory_Common, which returns a request with sessionExist and
 * the SIM server type set. ResponseFactory returns the fieldless GameUpgradeUserLandmarkResponse.
 */
using UnityEngine;

/// <summary>
/// POST game/UpgradeUserLandmark.do: starts the build of the landmark's next level; its gold is paid at once and the reply brings the landmark with its build times.
/// </summary>
public class GameUpgradeUserLandmarkRequest : ServerWebRequestFunctions
{
	private long user_landmark_id;

	private GameUpgradeUserLandmarkRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	/// <summary>
	/// The only way to get an instance; the id is set after the constructor has wired the
	/// delegates.
	/// </summary>
	public static GameUpgradeUserLandmarkRequest Create(long user_landmark_id)
	{
		var request = new GameUpgradeUserLandmarkRequest();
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
		string stURL = stBaseURL + "game/UpgradeUserLandmark.do";
		WWWForm form = new WWWForm();
		// Sent as decimal text, so 900000000123 goes out as "900000000123"; the long type holds
		// ids beyond the int range.
		form.AddField("user_landmark_id", user_landmark_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameUpgradeUserLandmark",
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
		// commonURL is read each time this runs, so a later change to it is picked up.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUpgradeUserLandmarkResponse();
	}
}
