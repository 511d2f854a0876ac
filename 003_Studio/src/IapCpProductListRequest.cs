/*
 * Builds the form POST for "iap/CpProductList.do", sending only platform and store. Create stores
 * both ints, and the constructor binds the inherited delegates to this class's factories.
 * RequestFactory passes NetworkContext.commonURL unchanged to RequestFactory_Common, which appends
 * the path. The reply is parsed into IapCpProductListResponse.
 */
using UnityEngine;

public class IapCpProductListRequest : ServerWebRequestFunctions
{
	public int		platform;
	public int		store;
	private IapCpProductListRequest( int platform, int store )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.platform = platform;
		this.store = store;
	}
	
	public static IapCpProductListRequest Create( int platform, int store )
	{
		return new IapCpProductListRequest( platform, store );
	}
	
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs,
		string						stBaseURL )
	{
		string stURL = stBaseURL + "iap/CpProductList.do";
		
		WWWForm wwwForm = new WWWForm();
		// Both values go as decimal text, so a platform of 2 and a store of 1 post "2" and "1".
		wwwForm.AddField("platform", platform.ToString());
		wwwForm.AddField("store", store.ToString());
		
		ServerWebRequest request = new ServerWebRequest(stURL, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "IapCpProductList", funcs);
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
	
	public static ServerWebResponse ResponseFactory() { return new IapCpProductListResponse(); }
}
