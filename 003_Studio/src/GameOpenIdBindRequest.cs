/*
 * Builds the call to game/OpenIdBind.do with three string parameters. Create passes them to the
 * private constructor, which stores them and binds RequestFactory and ResponseFactory into the
 * base delegates. RequestFactory upgrades commonURL to https, and RequestFactory_Common then adds
 * the three fields and returns a request with sessionExist set and the SIM server type.
 */
using UnityEngine;

public class GameOpenIdBindRequest : ServerWebRequestFunctions
{
	public string openid;
	public string third_platform;
	public string account_id;
	

	private GameOpenIdBindRequest ( string openid, string third_platform, string account_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.openid = openid;
		this.third_platform = third_platform;
		this.account_id = account_id;
	}

	public static GameOpenIdBindRequest Create ( string openid, string third_platform, string account_id)
	{
		return new GameOpenIdBindRequest ( openid, third_platform, account_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/OpenIdBind.do";
		WWWForm www = new WWWForm();
		// The three strings are added as given, in this order, with no null or empty check in this
		// method.
		www.AddField( "openid", openid);
		www.AddField( "third_platform", third_platform);
		www.AddField( "account_id", account_id);
		ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameOpenIdBind", funcs);
		to.sessionExist = true;
		to.ServerType = SERVER_TYPE.SIM;
		return to;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// The scheme is upgraded before RequestFactory_Common appends the path, so the full URL
		// uses https whenever the base started with "http:".
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace( "http:", "https:"));
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameOpenIdBindResponse();
	}
}
