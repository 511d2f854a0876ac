/*
 * Builds the session-bound POST to game/GetDefenseUserShip.do with an empty form; the reply is
 * read into GameGetDefenseUserShipResponse.
 */
using UnityEngine;

/// <summary>
/// Request for the user's ships and their heroes as the defence setting shows them.
/// </summary>
public class GameGetDefenseUserShipRequest : ServerWebRequestFunctions
{

	private GameGetDefenseUserShipRequest()
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

	}

	public static GameGetDefenseUserShipRequest Create()
	{
		return new GameGetDefenseUserShipRequest();
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// No separator is added, so NetworkContext.commonURL must already end with one.
		string url = NetworkContext.commonURL + "game/GetDefenseUserShip.do";

		// The form is sent empty because Create takes no arguments and there is nothing to add.
		WWWForm form = new WWWForm();

		ServerWebRequest cRequest = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetDefenseUserShip", funcs);
		cRequest.sessionExist = true;
		// A session is required and the server type is SIM.
		cRequest.ServerType = SERVER_TYPE.SIM;
		return cRequest;
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetDefenseUserShipResponse();
	}
}
