/*
 * Builds the dbg/DbgRegistAccount.do call. Create takes a uuid, a dbg_account_id and device and
 * locale details, and RequestFactory_Common posts all seven as form fields to the https-rewritten
 * common base URL, with no session required. DbgDbgRegistAccountResponse holds a single
 * account_id. It starts empty and is filled by ServerResponseParseHelper when ParseResponse is
 * driven to completion. The delegate fields set in the constructor tie the request to this
 * response type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DbgDbgRegistAccountRequest : ServerWebRequestFunctions
  {
    public string uuid;
    public string dbg_account_id;
    public string language;
    public string platform;
    public int platform_type;
    public string device;
    public string carrier;
    /// <summary>
    /// The fields are copied in the same order as the parameters. Create passes them through
    /// unchanged.
    /// </summary>
    private DbgDbgRegistAccountRequest( string in_uuid, string in_dbg_account_id, string in_language, string in_platform, int in_platform_type, string in_device, string in_carrier )
    {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;

      uuid = in_uuid;
      dbg_account_id = in_dbg_account_id;
      language = in_language;
      platform = in_platform;
      platform_type = in_platform_type;
      device = in_device;
      carrier = in_carrier;
    }

    public static DbgDbgRegistAccountRequest Create( string uuid, string dbg_account_id, string language, string platform, int platform_type, string device, string carrier )
    {
      return new DbgDbgRegistAccountRequest( uuid, dbg_account_id, language, platform, platform_type, device, carrier );
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      // The path is under dbg/ rather than common/ or game/. It is still appended to the common
      // base URL.
      string url = stBaseURL+ "dbg/DbgRegistAccount.do";
      var form = new WWWForm();
      form.AddField("uuid", uuid);
      form.AddField("dbg_account_id", dbg_account_id);
      form.AddField("language", language);
      form.AddField("platform", platform);
      // platform_type is the only non-string field and is converted to its decimal text.
      form.AddField("platform_type", platform_type.ToString());
      form.AddField("device", device);
      form.AddField("carrier", carrier);

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "DbgDbgRegistAccount", 
        funcs );
      // Like the other registration and login calls, this one is flagged as needing no existing
      // session.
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
      // Every "http:" in commonURL becomes "https:". A base already using https is left unchanged.
      return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler,
          errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:","https:") );
    }

    public static ServerWebResponse ResponseFactory()
    {
      return new DbgDbgRegistAccountResponse();
    }
  }

public class DbgDbgRegistAccountResponse : ServerWebResponse
	{
  public string	account_id;	//!< アカウントID

	public DbgDbgRegistAccountResponse()
	  {
  		// account_id stays string.Empty unless the parse helper assigns it.
  		account_id = string.Empty;

		__type = "DbgDbgRegistAccount";
	  }

  public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
    {
    //! パース実処理
    IEnumerator e=ServerResponseParseHelper.ParseClass_DbgDbgRegistAccountResponse( dictionary ,this);
    // An exception from the parse helper is caught around MoveNext only, since a yield inside a
    // try-with-catch is not allowed. It is stored via SetException and ends parsing.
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
