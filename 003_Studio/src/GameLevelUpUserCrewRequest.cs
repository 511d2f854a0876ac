/*
 * Builds the call that levels up one crew. The constructor binds the two factories as delegates,
 * and Create then sets the private crew id. RequestFactory passes NetworkContext.commonURL to
 * RequestFactory_Common, which writes the id, and ResponseFactory gives a
 * GameLevelUpUserCrewResponse. The food cost is not sent, so the client states only which crew to
 * raise.
 */
using UnityEngine;

/// <summary>
/// POST game/LevelUpUserCrew.do: raises the player's crew one level, paying its food cost.
/// </summary>
public class GameLevelUpUserCrewRequest : ServerWebRequestFunctions
{
	private long user_crew_id;

	private GameLevelUpUserCrewRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameLevelUpUserCrewRequest Create(long user_crew_id)
	{
		var request = new GameLevelUpUserCrewRequest();
		request.user_crew_id = user_crew_id;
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
		string stURL = stBaseURL + "game/LevelUpUserCrew.do";
		WWWForm form = new WWWForm();
		form.AddField("user_crew_id", user_crew_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameLevelUpUserCrew",
				funcs);
		// Like the other calls here, this request is flagged as session-bound and aimed at
		// SERVER_TYPE.SIM.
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
		return new GameLevelUpUserCrewResponse();
	}
}
