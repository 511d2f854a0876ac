/*
 * Builds the POST for game/UseItem.do from three ints: item_kind, item_id and num. Create stores
 * them once the private constructor has wired the factory delegates. RequestFactory passes
 * NetworkContext.commonURL to RequestFactory_Common, which writes the three fields and returns a
 * request with sessionExist and the SIM server type set. ResponseFactory returns the fieldless
 * GameUseItemResponse.
 */
using UnityEngine;

/// <summary>
/// POST game/UseItem.do: uses num of the player's items of that kind and id.
/// </summary>
public class GameUseItemRequest : ServerWebRequestFunctions
{
	private int item_kind;
	private int item_id;
	private int num;

	/// <summary>
	/// Private, so Create, which fills all three fields, is the only entry point.
	/// </summary>
	private GameUseItemRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	/// <summary>
	/// The values are stored without checks and sent as given, so num 3 goes out as "3".
	/// </summary>
	public static GameUseItemRequest Create(int item_kind, int item_id, int num)
	{
		var request = new GameUseItemRequest();
		request.item_kind = item_kind;
		request.item_id = item_id;
		request.num = num;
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
		string stURL = stBaseURL + "game/UseItem.do";
		WWWForm form = new WWWForm();
		form.AddField("item_kind", item_kind.ToString());
		form.AddField("item_id", item_id.ToString());
		form.AddField("num", num.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameUseItem",
				funcs);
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
		// On this path the base URL is always commonURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUseItemResponse();
	}
}
