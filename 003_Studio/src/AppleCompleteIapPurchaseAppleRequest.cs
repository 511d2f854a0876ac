/*
 * Builds the form POST for the Apple purchase-completion call. Create stores eight values in
 * public fields, and the constructor points the inherited request and response delegates at this
 * class's RequestFactory and ResponseFactory. When RequestFactory runs through that delegate, it
 * takes NetworkContext.commonURL with "http:" swapped for "https:" and hands it to
 * RequestFactory_Common. That method appends the endpoint path and packs every field into a
 * WWWForm. ResponseFactory supplies the empty AppleCompleteIapPurchaseAppleResponse that the reply
 * is parsed into.
 */
using System;
using UnityEngine;

public class AppleCompleteIapPurchaseAppleRequest : ServerWebRequestFunctions
{
	public int		lang;
	public int		platform;
	public int		store;
	public string		bundle_id;
	public string		transaction_id;
	public string		receipt_data;
	public int		presentbox;
	public long		offer_item_uid;
	/// <summary>
	/// The constructor is private, so Create is the only way to get an instance. Setting both
	/// delegates here ties every instance to this class's factories, and the field values stay
	/// untouched until RequestFactory_Common reads them.
	/// </summary>
	private AppleCompleteIapPurchaseAppleRequest( int lang, int platform, int store, string bundle_id, string transaction_id, string receipt_data, int presentbox, long offer_item_uid )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
		this.store = store;
		this.bundle_id = bundle_id;
		this.transaction_id = transaction_id;
		this.receipt_data = receipt_data;
		this.presentbox = presentbox;
		this.offer_item_uid = offer_item_uid;
	}
	
	public static AppleCompleteIapPurchaseAppleRequest Create( int lang, int platform, int store, string bundle_id, string transaction_id, string receipt_data, int presentbox, long offer_item_uid )
	{
		return new AppleCompleteIapPurchaseAppleRequest( lang, platform, store, bundle_id, transaction_id, receipt_data, presentbox, offer_item_uid );
	}
	
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs,
		string						stBaseURL )
	{
		string stURL = stBaseURL + "apple/CompleteIapPurchaseApple.do";
		
		WWWForm wwwForm = new WWWForm();
		// Numbers go as their decimal text, e.g. an offer_item_uid of 1234 is sent as "1234".
		// Strings such as receipt_data are added unchanged.
		wwwForm.AddField("lang", lang.ToString());
		wwwForm.AddField("platform", platform.ToString());
		wwwForm.AddField("store", store.ToString());
		wwwForm.AddField("bundle_id", bundle_id);
		wwwForm.AddField("transaction_id", transaction_id);
		wwwForm.AddField("receipt_data", receipt_data);
		wwwForm.AddField("presentbox", presentbox.ToString());
		wwwForm.AddField("offer_item_uid", offer_item_uid.ToString());
		
		ServerWebRequest request = new ServerWebRequest(stURL, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "AppleCompleteIapPurchaseApple", funcs);
		request.sessionExist = true;
		request.ServerType = SERVER_TYPE.SIM;
		return request;
	}
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:","https:"));
	}
	
	public static ServerWebResponse ResponseFactory() { return new AppleCompleteIapPurchaseAppleResponse(); }
}
