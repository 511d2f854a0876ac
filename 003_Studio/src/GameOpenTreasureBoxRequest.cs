/*
 * Builds the POST to game/OpenTreasureBox.do for the box of one quest. Create sets quest_id on an
 * instance whose constructor has bound RequestFactory and ResponseFactory to the base's delegates.
 * RequestFactory hands NetworkContext.commonURL to RequestFactory_Common, which builds the form
 * and the ServerWebRequest named "GameOpenTreasureBox", matching the reply's __type.
 */
using UnityEngine;

/// <summary>
/// POST game/OpenTreasureBox.do: opens the treasure box of that quest; the reply brings its spoils as a quest result.
/// </summary>
public class GameOpenTreasureBoxRequest : ServerWebRequestFunctions
{
	private int quest_id;

	/// <summary>
	/// Private, so Create is the only way to get an instance.
	/// </summary>
	private GameOpenTreasureBoxRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameOpenTreasureBoxRequest Create(int quest_id)
	{
		var request = new GameOpenTreasureBoxRequest();
		request.quest_id = quest_id;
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
		string stURL = stBaseURL + "game/OpenTreasureBox.do";
		WWWForm form = new WWWForm();
		// The id goes out as its decimal string.
		form.AddField("quest_id", quest_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameOpenTreasureBox",
				funcs);
		// The request is flagged sessionExist and typed SIM before it is returned.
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
		return new GameOpenTreasureBoxResponse();
	}
}
