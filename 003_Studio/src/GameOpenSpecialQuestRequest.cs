/*
 * Builds the POST to game/OpenSpecialQuest.do for one special quest id. Create sets the id on a
 * fresh instance whose constructor has bound RequestFactory and ResponseFactory to the base's
 * delegates. RequestFactory supplies NetworkContext.commonURL, RequestFactory_Common builds the
 * form and request, and ResponseFactory supplies the GameOpenSpecialQuestResponse that reads the
 * reply.
 */
using UnityEngine;

/// <summary>
/// POST game/OpenSpecialQuest.do: opens the special quest of that id (a travel or chest event's hidden quest); the reply names the quest that is now open.
/// </summary>
public class GameOpenSpecialQuestRequest : ServerWebRequestFunctions
{
	private int sp_quest_id;

	/// <summary>
	/// Private, so instances come only from Create, which fills sp_quest_id after construction.
	/// </summary>
	private GameOpenSpecialQuestRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameOpenSpecialQuestRequest Create(int sp_quest_id)
	{
		var request = new GameOpenSpecialQuestRequest();
		request.sp_quest_id = sp_quest_id;
		return request;
	}

	/// <summary>
	/// The base URL is a parameter, so the same form can be sent to another host; RequestFactory
	/// always passes commonURL.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		string stURL = stBaseURL + "game/OpenSpecialQuest.do";
		WWWForm form = new WWWForm();
		// Sent as its decimal string, e.g. 42 becomes "42".
		form.AddField("sp_quest_id", sp_quest_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameOpenSpecialQuest",
				funcs);
		// sessionExist and the SIM server type are set on every request this class builds.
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
		return new GameOpenSpecialQuestResponse();
	}
}
