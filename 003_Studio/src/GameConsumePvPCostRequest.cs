/*
 * Builds the session-bound POST to game/ConsumePvPCost.do with an empty form; Create gives an
 * instance whose two delegates point at the factories below.
 */
using UnityEngine;

/// <summary>
/// Request that pays the cost of a PvP battle before it starts.
/// </summary>
public class GameConsumePvPCostRequest : ServerWebRequestFunctions
{

	private GameConsumePvPCostRequest()
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

	}

	public static GameConsumePvPCostRequest Create()
	{
		return new GameConsumePvPCostRequest();
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// No separator is added, so NetworkContext.commonURL must already end with one.
		string url = NetworkContext.commonURL + "game/ConsumePvPCost.do";

		WWWForm form = new WWWForm();

		ServerWebRequest cRequest = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameConsumePvPCost", funcs);
		cRequest.sessionExist = true;
		cRequest.ServerType = SERVER_TYPE.SIM;
		return cRequest;
	}

	/// <summary>
	/// The reply is a plain ServerWebResponse, because this endpoint has no reply type of its own.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new ServerWebResponse();
	}
}
