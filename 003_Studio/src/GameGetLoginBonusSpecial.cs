/*
 * Builds the parameterless game/GetLoginBonusSpecial.do call. It posts an empty form to the common
 * base URL, without the https rewrite, and requires an existing session. The response holds one
 * array of SvLoginBonusSpecial entries. The array starts null and is filled by
 * ServerResponseParseHelper as ParseResponse is stepped, and any exception from the helper is
 * stored on the response.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameGetLoginBonusSpecialRequest : ServerWebRequestFunctions
  {
    /// <summary>
    /// The constructor only binds the factory delegates, because this request carries no data.
    /// </summary>
    private GameGetLoginBonusSpecialRequest()
    {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;
    }

    public static GameGetLoginBonusSpecialRequest Create()
    {
      return new GameGetLoginBonusSpecialRequest();
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      string url = stBaseURL+ "game/GetLoginBonusSpecial.do";
      // The form is left empty.
      var form = new WWWForm();

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "GameGetLoginBonusSpecial", 
        funcs );
      // A session is required, so this is sent after login like the other game/ calls here.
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
      return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler,
          errmsgHandlerFatal, funcs, NetworkContext.commonURL );
    }

    public static ServerWebResponse ResponseFactory()
    {
      return new GameGetLoginBonusSpecialResponse();
    }
  }

public class GameGetLoginBonusSpecialResponse : ServerWebResponse
	{
  public SvLoginBonusSpecial[]	bonus;	//!< ログインボーナス情報(周年)

	public GameGetLoginBonusSpecialResponse()
	  {
  		// The array stays null unless the parse helper assigns it, so callers need a null check.
  		bonus = null;

		__type = "GameGetLoginBonusSpecial";
	  }

  public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
    {
    //! パース実処理
    IEnumerator e=ServerResponseParseHelper.ParseClass_GameGetLoginBonusSpecialResponse( dictionary ,this);
    // MoveNext is inside its own try since yield cannot be used in a try that has a catch. An
    // exception is recorded and the loop ends.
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
