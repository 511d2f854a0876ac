/*
 * Sends lang, platform, store, product_id and offer_item_uid to gopay/StartGoPayPurchase.do.
 * Create stores them through the private constructor, and RequestFactory passes
 * NetworkContext.commonURL unchanged, unlike the completion request. RequestFactory_Common builds
 * the form and the ServerWebRequest with sessionExist true, and ResponseFactory supplies
 * GopayStartGoPayPurchaseResponse.
 */
using UnityEngine;



/// <summary>
/// [重要] Star GopayStartGoPayPurchase
/// </summary>
public class GopayStartGoPayPurchaseRequest : ServerWebRequestFunctions
{
	public int lang;
	public int platform;
    public int store;
	public string product_id;
	/// <summary>
	/// As a long it can carry values beyond int range, so 3000000000 is sent as "3000000000".
	/// </summary>
	public long offer_item_uid;

	private GopayStartGoPayPurchaseRequest(
		int lang,
		int platform,
        int store,
		string product_id,
		long offer_item_uid)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
        this.store = store;
		this.product_id = product_id;
		this.offer_item_uid = offer_item_uid;
	}
	public static GopayStartGoPayPurchaseRequest Create(
		int lang,
		int platform,
        int store,
		string product_id,
		long offer_item_uid)
	{
		return new GopayStartGoPayPurchaseRequest(
			lang,
			platform,
            store,
			product_id,
			offer_item_uid);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "gopay/StartGoPayPurchase.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("lang", lang.ToString());
		wwwForm.AddField("platform", platform.ToString());
        // These five fields are a subset of those sent by GopayCompleteGoPayPurchaseRequest;
        // bundle_id, transaction_id, order_id and presentbox are not sent here.
        wwwForm.AddField("store", store.ToString());
		wwwForm.AddField("product_id", product_id);
		wwwForm.AddField("offer_item_uid", offer_item_uid.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GopayStartGoPayPurchase", funcs);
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
		return new GopayStartGoPayPurchaseResponse ();
	}
}
