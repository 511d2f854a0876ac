/*
 * Builds the POST to game/PurchaseGaShopItem.do for one shop index. Create stores index on an
 * instance whose constructor has bound RequestFactory and ResponseFactory to the base's delegates.
 * RequestFactory supplies NetworkContext.commonURL to RequestFactory_Common, which builds the form
 * and a ServerWebRequest named "GamePurchaseGaShopItem", matching the reply's __type.
 */
using UnityEngine;

/// <summary>
/// POST game/PurchaseGaShopItem.do: buys the item at index of the grand arena shop for peridot
/// points.
/// </summary>
public class GamePurchaseGaShopItemRequest : ServerWebRequestFunctions
{
	private int index;

	/// <summary>
	/// Private, so instances are made only through Create.
	/// </summary>
	private GamePurchaseGaShopItemRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GamePurchaseGaShopItemRequest Create(int index)
	{
		var request = new GamePurchaseGaShopItemRequest();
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
		string stURL = stBaseURL + "game/PurchaseGaShopItem.do";
		WWWForm form = new WWWForm();
		// Sent as a decimal string.
		form.AddField("index", index.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GamePurchaseGaShopItem",
				funcs);
		// The request is marked sessionExist and SIM server type.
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
		return new GamePurchaseGaShopItemResponse();
	}
}
