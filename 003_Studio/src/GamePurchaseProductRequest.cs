/*
 * Builds the POST to game/PurchaseProduct.do with a product id and a campaign id. Create fills
 * both fields on an instance whose constructor has bound RequestFactory and ResponseFactory to the
 * base's delegates. RequestFactory passes NetworkContext.commonURL to RequestFactory_Common, which
 * builds the form and a ServerWebRequest named "GamePurchaseProduct", and ResponseFactory gives
 * the GamePurchaseProductResponse that reads the reply.
 */
using UnityEngine;

/// <summary>
/// POST game/PurchaseProduct.do: buys the shop product (a refill of stamina, PvP or GA cost) for gems, under the discount campaign campaign_id (0: none); the reply brings the player's new parameters and gems.
/// </summary>
public class GamePurchaseProductRequest : ServerWebRequestFunctions
{
	private int product_id;
	private int campaign_id;

	/// <summary>
	/// Private, so instances come only from Create.
	/// </summary>
	private GamePurchaseProductRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GamePurchaseProductRequest Create(int product_id, int campaign_id)
	{
		var request = new GamePurchaseProductRequest();
		request.product_id = product_id;
		request.campaign_id = campaign_id;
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
		string stURL = stBaseURL + "game/PurchaseProduct.do";
		WWWForm form = new WWWForm();
		// Both ids go out as decimal strings; a campaign id of 0 is sent as "0", not left out.
		form.AddField("product_id", product_id.ToString());
		form.AddField("campaign_id", campaign_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GamePurchaseProduct",
				funcs);
		// The request is flagged sessionExist and routed as SIM server type.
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
		return new GamePurchaseProductResponse();
	}
}
