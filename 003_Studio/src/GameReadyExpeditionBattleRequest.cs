/*
 * Builds the POST to game/ReadyExpeditionBattle.do for one quest id. The private constructor
 * stores the id and binds RequestFactory and ResponseFactory to the base's delegates.
 * RequestFactory builds the URL from NetworkContext.commonURL directly, with no separate base-URL
 * overload.
 */
using UnityEngine;

/// <summary>
/// Request for the sortie window of an expedition: its enemy ships, the helpers and the HP kept from its earlier battles.
/// </summary>
public class GameReadyExpeditionBattleRequest : ServerWebRequestFunctions
{
	public int quest_id;

	private GameReadyExpeditionBattleRequest(int quest_id)
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.quest_id = quest_id;
	}

	public static GameReadyExpeditionBattleRequest Create(int quest_id)
	{
		return new GameReadyExpeditionBattleRequest(quest_id);
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		string url = NetworkContext.commonURL + "game/ReadyExpeditionBattle.do";

		WWWForm form = new WWWForm();
		// The id is read at build time and sent as a decimal string.
		form.AddField("quest_id", this.quest_id.ToString());

		ServerWebRequest cRequest = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameReadyExpeditionBattle", funcs);
		// The request is marked sessionExist and SIM server type.
		cRequest.sessionExist = true;
		cRequest.ServerType = SERVER_TYPE.SIM;
		return cRequest;
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameReadyExpeditionBattleResponse();
	}
}
