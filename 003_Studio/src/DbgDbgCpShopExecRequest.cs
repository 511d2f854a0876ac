/*
 * Builds the form POST for the "dbg/DbgCpShopExec.do" call. Create stores platform, store, product
 * id and offer uid, and the constructor binds the inherited delegates to this class's factories.
 * The request carries the same product_id and offer_item_uid as the start-purchase requests but no
 * lang field. RequestFactory uses NetworkContext.commonURL as given, and the reply is parsed into
 * DbgDbgCpShopExecResponse, which declares no fields of its own.
 */
using UnityEngine;

public class DbgDbgCpShopExecRequest : ServerWebRequestFunctions
{
	public int		platform;
	public int		store;
	public string		product_id;
	public long		offer_item_uid;
	private DbgDbgCpShopExecRequest( int platform, int store, string product_id, long offer_item_uid )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.platform = platform;
		this.store = store;
		this.product_id = product_id;
		this.offer_item_uid = offer_item_uid;
	}
	
	public static DbgDbgCpShopExecRequest Create( int platform, int store, string product_id, long offer_item_uid )
	{
		return new DbgDbgCpShopExecRequest( platform, store, product_id, offer_item_uid );
	}
	
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs,
		string						stBaseURL )
	{
		string stURL = stBaseURL + "dbg/DbgCpShopExec.do";
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("platform", platform.ToString());
		wwwForm.AddField("store", store.ToString());
		wwwForm.AddField("product_id", product_id);
		wwwForm.AddField("offer_item_uid", offer_item_uid.ToString());
		
		// The name "DbgDbgCpShopExec" passed here is the same string that DbgDbgCpShopExecResponse
		// sets as its __type.
		ServerWebRequest request = new ServerWebRequest(stURL, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "DbgDbgCpShopExec", funcs);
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}
	
	public static ServerWebResponse ResponseFactory() { return new DbgDbgCpShopExecResponse(); }
}
