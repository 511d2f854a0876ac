/*
 * Sends a purchase's identifiers to gopay/CompleteGoPayPurchase.do: bundle, transaction, order and
 * product ids, together with lang, platform, store, presentbox and offer_item_uid. Create stores
 * the nine values, and RequestFactory switches NetworkContext.commonURL to https.
 * RequestFactory_Common then writes all nine into a WWWForm and wraps it in a ServerWebRequest
 * with sessionExist true. ResponseFactory supplies GopayCompleteGoPayPurchaseResponse.
 */
using UnityEngine;
using System;



/// <summary>
/// [重要] Star GopayCompleteGoPayPurchase
/// </summary>
public class GopayCompleteGoPayPurchaseRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// lang and platform are ints here, whereas the login request sends language and platform as
	/// strings.
	/// </summary>
	public int lang;
	public int platform;
	public int store;
	public string bundle_id;
	public string transaction_id;
	public string order_id;
	public string product_id;
	public int presentbox;
	/// <summary>
	/// A long, sent through long.ToString, so 9000000001 becomes "9000000001", a value too large
	/// for an int.
	/// </summary>
	public long offer_item_uid;

	private GopayCompleteGoPayPurchaseRequest(
		int lang,
		int platform,
		int store,
		string bundle_id,
		string transaction_id,
		string order_id,
		string product_id,
		int presentbox,
		long offer_item_uid)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
		this.store = store;
		this.bundle_id = bundle_id;
		this.transaction_id = transaction_id;
		this.order_id = order_id;
		this.product_id = product_id;
		this.presentbox = presentbox;
		this.offer_item_uid = offer_item_uid;
	}
	public static GopayCompleteGoPayPurchaseRequest Create(
		int lang,
		int platform,
		int store,
		string bundle_id,
		string transaction_id,
		string order_id,
		string product_id,
		int presentbox,
		long offer_item_uid)
	{
		return new GopayCompleteGoPayPurchaseRequest(
			lang,
			platform,
			store,
			bundle_id,
			transaction_id,
			order_id,
			product_id,
			presentbox,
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
		string url = stBaseURL + "gopay/CompleteGoPayPurchase.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("lang", lang.ToString());
		wwwForm.AddField("platform", platform.ToString());
		wwwForm.AddField("store", store.ToString());
		wwwForm.AddField("bundle_id", bundle_id);
		wwwForm.AddField("transaction_id", transaction_id);
		wwwForm.AddField("order_id", order_id);
		wwwForm.AddField("product_id", product_id);
		// The int fields are converted with ToString, while the four id strings are added
		// unchanged.
		wwwForm.AddField("presentbox", presentbox.ToString());
		wwwForm.AddField("offer_item_uid", offer_item_uid.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GopayCompleteGoPayPurchase", funcs);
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
			NetworkContext.commonURL.Replace("http:", "https:"));
	}
	public static ServerWebResponse ResponseFactory ()
	{
		return new GopayCompleteGoPayPurchaseResponse ();
	}
}
