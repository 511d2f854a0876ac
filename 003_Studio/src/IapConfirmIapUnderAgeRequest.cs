/*
 * Builds the form POST for "iap/ConfirmIapUnderAge.do", whose only field is a uuid string. Create
 * stores it, and the constructor binds the inherited delegates to RequestFactory and
 * ResponseFactory. RequestFactory uses NetworkContext.commonURL as given, and the reply is parsed
 * into IapConfirmIapUnderAgeResponse.
 */
using UnityEngine;

public class IapConfirmIapUnderAgeRequest : ServerWebRequestFunctions
{
	public string		uuid;
	private IapConfirmIapUnderAgeRequest( string uuid )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.uuid = uuid;
	}
	
	public static IapConfirmIapUnderAgeRequest Create( string uuid )
	{
		return new IapConfirmIapUnderAgeRequest( uuid );
	}
	
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs,
		string						stBaseURL )
	{
		string stURL = stBaseURL + "iap/ConfirmIapUnderAge.do";
		
		WWWForm wwwForm = new WWWForm();
		// The uuid is posted exactly as passed to Create, since this class neither checks nor
		// formats it.
		wwwForm.AddField("uuid", uuid);
		
		ServerWebRequest request = new ServerWebRequest(stURL, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "IapConfirmIapUnderAge", funcs);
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
	
	public static ServerWebResponse ResponseFactory() { return new IapConfirmIapUnderAgeResponse(); }
}
