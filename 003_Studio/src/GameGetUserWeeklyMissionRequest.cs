/*
 * Requests the user's weekly missions from game/GetUserWeeklyMission.do and parses them into an
 * array on the response. The request object carries no state of its own. Its factories are
 * registered in the constructor and later called through the base class. They target
 * NetworkContext.commonURL and build a session-bound SIM request with an empty form.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameGetUserWeeklyMissionRequest : ServerWebRequestFunctions
{

	private GameGetUserWeeklyMissionRequest()
	{
  		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameGetUserWeeklyMissionRequest Create()
	{
		return new GameGetUserWeeklyMissionRequest();
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate
		, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal
		, ServerWebRequestFunctions funcs
		, string stBaseURL
		)
	{
		string			stURL = stBaseURL + "game/GetUserWeeklyMission.do";
		// No fields are added, because Create takes no arguments to send.
		WWWForm			form  = new WWWForm();

		ServerWebRequest	request;
		request = new ServerWebRequest(stURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetUserWeeklyMission", funcs);
		request.sessionExist = true;
		request.ServerType = SERVER_TYPE.SIM;

		return	request;
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate
		, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal
		, ServerWebRequestFunctions funcs
		)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetUserWeeklyMissionResponse();
	}
}

public class GameGetUserWeeklyMissionResponse : ServerWebResponse
{
		/// <summary>
		/// Starts as null, so a response whose parse never set missions can be told apart from an
		/// empty array.
		/// </summary>
		public	SvDailyMission[] missions;

	public GameGetUserWeeklyMissionResponse()
	{
    	missions = null;
		__type = "GameGetUserWeeklyMission";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator	en;
		en = ServerResponseParseHelper.ParseClass_GameGetUserWeeklyMissionResponse(dictionary, this);
		while (true)
		{
			try {
				if (! en.MoveNext())	break;
			} catch (System.Exception	ex) {
				// The first exception from the helper is stored with SetException and ends the
				// loop, so the enumeration finishes normally and the caller has to check the
				// stored exception.
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
