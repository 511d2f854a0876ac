/*
 * Builds the POST to game/ReadyQuestBattle.do for one quest. Create wraps quest_id in a new
 * instance. RequestFactory turns it into a form and a ServerWebRequest when called, and
 * ResponseFactory supplies an empty GameReadyQuestBattleResponse for the reply.
 */
using UnityEngine;

/// <summary>
/// Request for the sortie window of a quest: its enemy ships and the helpers that can be taken.
/// </summary>
public class GameReadyQuestBattleRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Public and read only when RequestFactory runs, so a change made after Create still reaches
	/// the form.
	/// </summary>
	public int quest_id;

	private GameReadyQuestBattleRequest(int quest_id)
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.quest_id = quest_id;
	}

	public static GameReadyQuestBattleRequest Create(int quest_id)
	{
		return new GameReadyQuestBattleRequest(quest_id);
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// The path is appended with no separator, so commonURL has to end where the path can
		// follow directly.
		string url = NetworkContext.commonURL + "game/ReadyQuestBattle.do";

		WWWForm form = new WWWForm();
		// Sent as decimal text: quest_id 1203 goes out as "1203".
		form.AddField("quest_id", this.quest_id.ToString());

		ServerWebRequest cRequest = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameReadyQuestBattle", funcs);
		cRequest.sessionExist = true;
		cRequest.ServerType = SERVER_TYPE.SIM;
		return cRequest;
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameReadyQuestBattleResponse();
	}
}
