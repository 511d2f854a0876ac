/*
 * Prepares a call to the game/GetGoVipData.do endpoint with no parameters. Create returns an
 * instance whose constructor points ReqFactoryDelegate at RequestFactory and RespFactoryDelegate
 * at ResponseFactory. RequestFactory supplies NetworkContext.commonURL to RequestFactory_Common,
 * which builds the ServerWebRequest, and ResponseFactory returns the matching
 * GameGetGoVipDataResponse.
 */
using UnityEngine;



/// <summary>
/// Star GameGetGoVipData
/// </summary>
public class GameGetGoVipDataRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Private, so Create is the only way to get an instance with both factory delegates set.
	/// </summary>
	private GameGetGoVipDataRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameGetGoVipDataRequest Create()
	{
		return new GameGetGoVipDataRequest();
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GetGoVipData.do";
		// The form stays empty because this call sends no fields.
		WWWForm wwwForm = new WWWForm();
		// The tag "GameGetGoVipData" matches the __type that GameGetGoVipDataResponse assigns.
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetGoVipData", funcs);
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
		return new GameGetGoVipDataResponse ();
	}
}
