/*
 * Builds the account-transfer call. CommonAccountTransferRequest keeps the five values passed to
 * Create and posts them as form fields to common/AccountTransfer.do, using the common base URL
 * with its http: scheme rewritten to https:. CommonAccountTransferResponse receives the parsed
 * reply. The constructor stores RequestFactory and ResponseFactory in inherited delegate fields,
 * so a holder of the ServerWebRequestFunctions instance can build both request and response.
 * Parsing goes to ServerResponseParseHelper, and a thrown exception is stored on the response
 * instead of escaping.
 */
using WhiteCat;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonAccountTransferRequest : ServerWebRequestFunctions
  {
    public string account_id;
    public string uuid;
    public string password;
    public int platform_type;
    public string deviceInfo;
    /// <summary>
    /// The constructor is private, so instances come only from Create.
    /// </summary>
    private CommonAccountTransferRequest( string in_account_id, string in_uuid, string in_password, int in_platform_type, string in_deviceInfo )
    {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;

      account_id = in_account_id;
      uuid = in_uuid;
      password = in_password;
      platform_type = in_platform_type;
      deviceInfo = in_deviceInfo;
    }

    public static CommonAccountTransferRequest Create( string account_id, string uuid, string password, int platform_type, string deviceInfo )
    {
      return new CommonAccountTransferRequest( account_id, uuid, password, platform_type, deviceInfo );
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      // The path is added by plain concatenation, so stBaseURL must already end with a slash.
      string url = stBaseURL+ "common/AccountTransfer.do";
      var form = new WWWForm();
      form.AddField("account_id", account_id);
      form.AddField("uuid", uuid);
      form.AddField("password", password);
      // The int is sent as decimal text; for example, 2 becomes "2".
      form.AddField("platform_type", platform_type.ToString());
      form.AddField("deviceInfo", deviceInfo);

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "CommonAccountTransfer", 
        funcs );
      // This request is flagged as needing no existing session, like GameLogin and
      // GameRegistAccount. The game/ requests in this set flag it true.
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
      // Replace changes every "http:" in the base URL to "https:". A base that already starts with
      // "https:" has no "http:" substring, so it passes through unchanged.
      return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler,
          errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:","https:") );
    }

    public static ServerWebResponse ResponseFactory()
    {
      return new CommonAccountTransferResponse();
    }
  }

public class CommonAccountTransferResponse : ServerWebResponse
	{

	public CommonAccountTransferResponse()
	  {

		__type = "CommonAccountTransfer";
	  }

  public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
    {
    //! パース実処理
    IEnumerator e=ServerResponseParseHelper.ParseClass_CommonAccountTransferResponse( dictionary ,this);
    // MoveNext sits in its own try because C# forbids yield return inside a try that has a catch.
    // An exception is passed to SetException and ends the loop. Each successful step yields the
    // helper enumerator e itself, not e.Current.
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
