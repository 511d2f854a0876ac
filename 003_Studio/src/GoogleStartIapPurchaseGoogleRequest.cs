/*
 * Builds the form POST that starts a Google purchase. Create stores language, platform, store,
 * product id and offer uid, and the constructor binds the inherited delegates to this class's
 * factories. RequestFactory passes NetworkContext.commonURL unchanged, and RequestFactory_Common
 * appends "google/StartIapPurchaseGoogle.do" and posts the five values. The reply is parsed into
 * GoogleStartIapPurchaseGoogleResponse.
 */
using UnityEngine;

public class GoogleStartIapPurchaseGoogleRequest : ServerWebRequestFunctions
{
	public int		lang;
	public int		platform;
	public int		store;
	public string		product_id;
	public long		offer_item_uid;
	private GoogleStartIapPurchaseGoogleRequest( int lang, int platform, int store, string product_id, long offer_item_uid )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
		this.store = store;
		this.product_id = product_id;
		this.offer_item_uid = offer_item_uid;
	}
	
	public static GoogleStartIapPurchaseGoogleRequest Create( int lang, int platform, int store, string product_id, long offer_item_uid )
	{
		return new GoogleStartIapPurchaseGoogleRequest( lang, platform, store, product_id, offer_item_uid );
	}
	
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs,
		string						stBaseURL )
	{
		string stURL = stBaseURL + "google/StartIapPurchaseGoogle.do";
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("lang", lang.ToString());
		wwwForm.AddField("platform", platform.ToString());
		wwwForm.AddField("store", store.ToString());
		// product_id is added as given, while the numeric fields are sent as decimal text.
		wwwForm.AddField("product_id", product_id);
		wwwForm.AddField("offer_item_uid", offer_item_uid.ToString());
		
		ServerWebRequest request = new ServerWebRequest(stURL, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GoogleStartIapPurchaseGoogle", funcs);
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
		// Unlike the completion request, no "https:" upgrade happens here, so the call uses
		// whatever scheme commonURL has.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}
	
	public static ServerWebResponse ResponseFactory() { return new GoogleStartIapPurchaseGoogleResponse(); }
}
