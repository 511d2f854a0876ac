/*
 * Builds the call to game/OpenidLogin.do from device, locale and third-party identity values.
 * Create stores all eight values through the private constructor, which also binds RequestFactory
 * and ResponseFactory into the base delegates. RequestFactory upgrades commonURL to https, and
 * RequestFactory_Common adds every value as a form field and returns a request for the SIM server
 * type.
 */
using UnityEngine;

public class GameOpenidLoginRequest : ServerWebRequestFunctions
{
	public string uuid;
	public string language;
	public string platform;
	public int platform_type;
	public string device;
	public string carrier;
	public string openid;
	public string third_platform;
	

	private GameOpenidLoginRequest ( string uuid, string language, string platform, int platform_type, string device, string carrier, string openid, string third_platform)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.uuid = uuid;
		this.language = language;
		this.platform = platform;
		this.platform_type = platform_type;
		this.device = device;
		this.carrier = carrier;
		this.openid = openid;
		this.third_platform = third_platform;
	}

	public static GameOpenidLoginRequest Create ( string uuid, string language, string platform, int platform_type, string device, string carrier, string openid, string third_platform)
	{
		return new GameOpenidLoginRequest ( uuid, language, platform, platform_type, device, carrier, openid, third_platform);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/OpenidLogin.do";
		WWWForm www = new WWWForm();
		// Fields are read at build time and added in this order. Strings are passed as given, with
		// no null check here.
		www.AddField( "uuid", uuid);
		www.AddField( "language", language);
		www.AddField( "platform", platform);
		// The only non-string field here, converted to decimal text, so 2 is sent as "2".
		www.AddField( "platform_type", platform_type.ToString());
		www.AddField( "device", device);
		www.AddField( "carrier", carrier);
		www.AddField( "openid", openid);
		www.AddField( "third_platform", third_platform);
		ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameOpenidLogin", funcs);
		// False here, while every other request builder in this set sets it to true.
		to.sessionExist = false;
		to.ServerType = SERVER_TYPE.SIM;
		return to;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace( "http:", "https:"));
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameOpenidLoginResponse();
	}
}
