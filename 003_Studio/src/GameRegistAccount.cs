/*
 * Builds the game/RegistAccount.do call. It posts a device uuid, locale, platform and device
 * details as form fields to the https-rewritten common base URL, and needs no existing session.
 * GameRegistAccountResponse receives the new account_id and an account_uuid. Both start as
 * string.Empty until ServerResponseParseHelper fills them as ParseResponse is stepped, and a parse
 * exception is stored on the response rather than thrown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameRegistAccountRequest : ServerWebRequestFunctions
  {
    public string uuid;
    public string language;
    public string platform;
    public int platform_type;
    public string device;
    public string carrier;
    public string deviceInfo;
    /// <summary>
    /// The constructor is private, so only Create builds instances. No account_id is taken, because
    /// this request comes before an account exists.
    /// </summary>
    private GameRegistAccountRequest( string in_uuid, string in_language, string in_platform, int in_platform_type, string in_device, string in_carrier, string in_deviceInfo )
    {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;

      uuid = in_uuid;
      language = in_language;
      platform = in_platform;
      platform_type = in_platform_type;
      device = in_device;
      carrier = in_carrier;
      deviceInfo = in_deviceInfo;
    }

    public static GameRegistAccountRequest Create( string uuid, string language, string platform, int platform_type, string device, string carrier, string deviceInfo )
    {
      return new GameRegistAccountRequest( uuid, language, platform, platform_type, device, carrier, deviceInfo );
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      string url = stBaseURL+ "game/RegistAccount.do";
      var form = new WWWForm();
      // Each field is posted under its member name. Only platform_type needs conversion.
      form.AddField("uuid", uuid);
      form.AddField("language", language);
      form.AddField("platform", platform);
      // The int is sent as decimal text, for example 2 becomes "2".
      form.AddField("platform_type", platform_type.ToString());
      form.AddField("device", device);
      form.AddField("carrier", carrier);
      form.AddField("deviceInfo", deviceInfo);

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "GameRegistAccount", 
        funcs );
      // No session is required, as with GameLogin and the account-transfer call.
      webRequest.sessionExist = false;
      webRequest.ServerType = SERVER_TYPE.SIM;
      return webRequest;
    }

    public ServerWebRequest RequestFactory(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs )
    {
      // commonURL has every "http:" replaced with "https:"; a base already using https is
      // unchanged.
      return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler,
          errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:","https:") );
    }

    public static ServerWebResponse ResponseFactory()
    {
      return new GameRegistAccountResponse();
    }
  }

public class GameRegistAccountResponse : ServerWebResponse
	{
  public string	account_id;	//!< アカウントID
  public string	account_uuid;	//!< 端末に保存するUUID

	public GameRegistAccountResponse()
	  {
  		// Both strings start empty, so an unassigned value reads as "" rather than null.
  		account_id = string.Empty;
  		account_uuid = string.Empty;

		__type = "GameRegistAccount";
	  }

  public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
    {
    //! パース実処理
    IEnumerator e=ServerResponseParseHelper.ParseClass_GameRegistAccountResponse( dictionary ,this);
    // MoveNext is wrapped alone because C# forbids yield inside a try with a catch. An exception
    // is stored with SetException and ends parsing, and each successful step yields e itself.
    while( true ) 
      {
      try 
        {
        if (!e.MoveNext() ) 
          { break; }
        }
      catch (System.Exception excep) 
        {
        SetException( excep);
        break;
        }
      yield return e;
    }
  }
}
