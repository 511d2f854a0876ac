/*
 * Builds the POST to game/ReadyPvPBattle.do with a revenge log id and a ready count. The private
 * constructor stores both and binds RequestFactory and ResponseFactory to the base's delegates.
 * RequestFactory reads the fields at build time, builds the URL from NetworkContext.commonURL, and
 * returns a ServerWebRequest named "GameReadyPvPBattle".
 */
using UnityEngine;

/// <summary>
/// Request that finds a PvP opponent (a revenge log id picks a known one; ready_count counts the searches paid for).
/// </summary>
public class GameReadyPvPBattleRequest : ServerWebRequestFunctions
{
	public long revenge_log_id;
	public int ready_count;

	private GameReadyPvPBattleRequest(long revenge_log_id, int ready_count)
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.revenge_log_id = revenge_log_id;
		this.ready_count = ready_count;
	}

	public static GameReadyPvPBattleRequest Create(long revenge_log_id, int ready_count)
	{
		return new GameReadyPvPBattleRequest(revenge_log_id, ready_count);
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		string url = NetworkContext.commonURL + "game/ReadyPvPBattle.do";

		WWWForm form = new WWWForm();
		// Both values go out as decimal strings, the long as well as the int.
		form.AddField("revenge_log_id", this.revenge_log_id.ToString());
		form.AddField("ready_count", this.ready_count.ToString());

		ServerWebRequest cRequest = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameReadyPvPBattle", funcs);
		// The request is flagged sessionExist and routed as SIM server type.
		cRequest.sessionExist = true;
		cRequest.ServerType = SERVER_TYPE.SIM;
		return cRequest;
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameReadyPvPBattleResponse();
	}
}
