/*
 * Builds the POST to game/PurchaseDecorationPointShopItem.do for one shop slot. Create stores
 * index on an instance whose constructor has bound RequestFactory and ResponseFactory to the
 * base's delegates. RequestFactory passes NetworkContext.commonURL to RequestFactory_Common, which
 * builds the form and a ServerWebRequest named "GamePurchaseDecorationPointShopItem".
 * ResponseFactory supplies the matching reply object.
 */
using UnityEngine;

/// <summary>
/// POST game/PurchaseDecorationPointShopItem.do: buys the item at index of the decoration point
/// shop for decoration points.
/// </summary>
public class GamePurchaseDecorationPointShopItemRequest : ServerWebRequestFunctions
{
	private int index;

	/// <summary>
	/// Private, so instances come only from Create.
	/// </summary>
	private GamePurchaseDecorationPointShopItemRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GamePurchaseDecorationPointShopItemRequest Create(int index)
	{
		var request = new GamePurchaseDecorationPointShopItemRequest();
		request.index = index;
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
		string stURL = stBaseURL + "game/PurchaseDecorationPointShopItem.do";
		WWWForm form = new WWWForm();
		// index is sent as a decimal string, e.g. 3 becomes "3".
		form.AddField("index", index.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GamePurchaseDecorationPointShopItem",
				funcs);
		// Every purchase request here is flagged sessionExist and sent as SIM server type.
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
		return new GamePurchaseDecorationPointShopItemResponse();
	}
}
