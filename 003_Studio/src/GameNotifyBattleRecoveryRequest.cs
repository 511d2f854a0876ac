/*
 * Builds the call that reports a recovery for a quest battle. Create passes the battle id and
 * recovery type to the constructor, which binds the two factories. RequestFactory builds the URL
 * and form directly, with no separate common method, so the base is always
 * NetworkContext.commonURL. ResponseFactory returns a GameNotifyBattleRecoveryResponse.
 */
using UnityEngine;

/// <summary>
/// Request that pays for a continue of a lost quest battle (recovery_type 1: continue).
/// </summary>
public class GameNotifyBattleRecoveryRequest : ServerWebRequestFunctions
{
	public long quest_battle_id;
	public int recovery_type;

	private GameNotifyBattleRecoveryRequest(long quest_battle_id, int recovery_type)
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.quest_battle_id = quest_battle_id;
		this.recovery_type = recovery_type;
	}

	public static GameNotifyBattleRecoveryRequest Create(long quest_battle_id, int recovery_type)
	{
		return new GameNotifyBattleRecoveryRequest(quest_battle_id, recovery_type);
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Unlike the other calls here, this base URL can't be swapped, because it is read here
		// rather than passed in.
		string url = NetworkContext.commonURL + "game/NotifyBattleRecovery.do";

		WWWForm form = new WWWForm();
		form.AddField("quest_battle_id", this.quest_battle_id.ToString());
		// Any int is accepted; this class does not limit recovery_type to known values.
		form.AddField("recovery_type", this.recovery_type.ToString());

		ServerWebRequest cRequest = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameNotifyBattleRecovery", funcs);
		cRequest.sessionExist = true;
		cRequest.ServerType = SERVER_TYPE.SIM;
		return cRequest;
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameNotifyBattleRecoveryResponse();
	}
}
