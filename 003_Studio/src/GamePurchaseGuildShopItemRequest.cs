/*
 * Builds the POST to game/PurchaseGuildShopItem.do for one lineup id. The private constructor
 * stores lineup_id and binds RequestFactory and ResponseFactory to the base's delegates, and
 * Create only forwards to it. RequestFactory passes NetworkContext.commonURL to
 * RequestFactory_Common, which builds the form and a ServerWebRequest named
 * "GamePurchaseGuildShopItem".
 */
using UnityEngine;

/// <summary>
/// Buys a guild shop item with guild points.
/// </summary>
public class GamePurchaseGuildShopItemRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Public and read only when the form is built, so a later assignment changes what is sent.
	/// </summary>
	public int lineup_id;

	private GamePurchaseGuildShopItemRequest(
		int lineup_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.lineup_id = lineup_id;
	}
	public static GamePurchaseGuildShopItemRequest Create(
		int lineup_id)
	{
		return new GamePurchaseGuildShopItemRequest(
			lineup_id);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/PurchaseGuildShopItem.do";
		WWWForm wwwForm = new WWWForm();
		// Sent as a decimal string, e.g. 15 becomes "15".
		wwwForm.AddField("lineup_id", lineup_id.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GamePurchaseGuildShopItem", funcs);
		// The request is marked sessionExist and SIM server type before it is returned.
		result.sessionExist = true;
		result.ServerType = SERVER_TYPE.SIM;
		return result;
	}
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		return new GamePurchaseGuildShopItemResponse ();
	}
}
