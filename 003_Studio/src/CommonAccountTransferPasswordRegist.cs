/*
 * Builds the call that registers a transfer password. The four values passed to Create become form
 * fields posted to common/AccountTransferPasswordRegist.do over the https-rewritten common base
 * URL. Unlike CommonAccountTransfer, this request sends no platform_type and is flagged as needing
 * an existing session. The response type has no fields of its own; its ParseResponse runs the
 * matching ServerResponseParseHelper routine step by step and stores any exception with
 * SetException.
 */
using WhiteCat;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonAccountTransferPasswordRegistRequest : ServerWebRequestFunctions
  {
    public string account_id;
    public string uuid;
    public string password;
    public string deviceInfo;
    /// <summary>
    /// The constructor is private, so Create is the only way in. Both factory delegates are bound
    /// before the fields are copied.
    /// </summary>
    private CommonAccountTransferPasswordRegistRequest( string in_account_id, string in_uuid, string in_password, string in_deviceInfo )
    {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;

      account_id = in_account_id;
      uuid = in_uuid;
      password = in_password;
      deviceInfo = in_deviceInfo;
    }

    public static CommonAccountTransferPasswordRegistRequest Create( string account_id, string uuid, string password, string deviceInfo )
    {
      return new CommonAccountTransferPasswordRegistRequest( account_id, uuid, password, deviceInfo );
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      // stBaseURL is joined directly, so it needs a trailing slash.
      string url = stBaseURL+ "common/AccountTransferPasswordRegist.do";
      var form = new WWWForm();
      form.AddField("account_id", account_id);
      form.AddField("uuid", uuid);
      form.AddField("password", password);
      form.AddField("deviceInfo", deviceInfo);

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "CommonAccountTransferPasswordRegist", 
        funcs );
      // This request is flagged true: it is the only common/ request here that expects an existing
      // session.
      webRequest.sessionExist = true;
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
      // The base URL gets the same http: to https: rewrite as the other account calls.
      return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler,
          errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:","https:") );
    }

    public static ServerWebResponse ResponseFactory()
    {
      return new CommonAccountTransferPasswordRegistResponse();
    }
  }

public class CommonAccountTransferPasswordRegistResponse : ServerWebResponse
	{

	public CommonAccountTransferPasswordRegistResponse()
	  {

		// This string matches the request name passed to ServerWebRequest.
		__type = "CommonAccountTransferPasswordRegist";
	  }

  public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
    {
    //! パース実処理
    IEnumerator e=ServerResponseParseHelper.ParseClass_CommonAccountTransferPasswordRegistResponse( dictionary ,this);
    // The try wraps only MoveNext because yield cannot appear in a try with a catch. A parse
    // exception is recorded and stops iteration; otherwise the inner enumerator is yielded after
    // each step.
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
