/*
 * Builds the form POST for the Google purchase-completion call. It has the same eight fields and
 * flow as the Apple completion request but uses the "google/CompleteIapPurchaseGoogle.do" path.
 * Create stores the values, and the constructor binds the inherited delegates to RequestFactory
 * and ResponseFactory. RequestFactory upgrades NetworkContext.commonURL from "http:" to "https:"
 * before RequestFactory_Common adds the path and form fields. Replies go into
 * GoogleCompleteIapPurchaseGoogleResponse.
 */
using System;
using UnityEngine;

public class GoogleCompleteIapPurchaseGoogleRequest : ServerWebRequestFunctions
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
	/// The constructor is private, so Create is the only way in. The values stay in public fields
	/// and are read only when RequestFactory_Common builds the form.
	/// </summary>
	private GoogleCompleteIapPurchaseGoogleRequest( int lang, int platform, int store, string bundle_id, string transaction_id, string receipt_data, int presentbox, long offer_item_uid )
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
	
	public static GoogleCompleteIapPurchaseGoogleRequest Create( int lang, int platform, int store, string bundle_id, string transaction_id, string receipt_data, int presentbox, long offer_item_uid )
	{
		return new GoogleCompleteIapPurchaseGoogleRequest( lang, platform, store, bundle_id, transaction_id, receipt_data, presentbox, offer_item_uid );
	}
	
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs,
		string						stBaseURL )
	{
		string stURL = stBaseURL + "google/CompleteIapPurchaseGoogle.do";
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("lang", lang.ToString());
		wwwForm.AddField("platform", platform.ToString());
		wwwForm.AddField("store", store.ToString());
		wwwForm.AddField("bundle_id", bundle_id);
		wwwForm.AddField("transaction_id", transaction_id);
		wwwForm.AddField("receipt_data", receipt_data);
		// presentbox and offer_item_uid go out as decimal text, e.g. 0 is sent as "0".
		wwwForm.AddField("presentbox", presentbox.ToString());
		wwwForm.AddField("offer_item_uid", offer_item_uid.ToString());
		
		ServerWebRequest request = new ServerWebRequest(stURL, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GoogleCompleteIapPurchaseGoogle", funcs);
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
	
	public static ServerWebResponse ResponseFactory() { return new GoogleCompleteIapPurchaseGoogleResponse(); }
}
