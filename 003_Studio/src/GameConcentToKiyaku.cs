/*
 * Builds the game/ConcentToKiyaku.do call, which has no parameters. Create needs no arguments,
 * RequestFactory_Common posts an empty form to the common base URL exactly as given, and the
 * request is flagged as needing an existing session. The response type declares no fields;
 * ParseResponse only runs the matching parse helper and records any exception.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameConcentToKiyakuRequest : ServerWebRequestFunctions
  {
    private GameConcentToKiyakuRequest()
    {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;
    }

    public static GameConcentToKiyakuRequest Create()
    {
      return new GameConcentToKiyakuRequest();
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      string url = stBaseURL+ "game/ConcentToKiyaku.do";
      // No fields are added, so the form is sent empty.
      var form = new WWWForm();

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "GameConcentToKiyaku", 
        funcs );
      // A session is required, so this call is meant to follow a login.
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
      // Unlike the login and registration calls, commonURL is passed without the https rewrite.
      return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler,
          errmsgHandlerFatal, funcs, NetworkContext.commonURL );
    }

    public static ServerWebResponse ResponseFactory()
    {
      return new GameConcentToKiyakuResponse();
    }
  }

public class GameConcentToKiyakuResponse : ServerWebResponse
	{

	public GameConcentToKiyakuResponse()
	  {

		__type = "GameConcentToKiyaku";
	  }

  public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
    {
    //! パース実処理
    IEnumerator e=ServerResponseParseHelper.ParseClass_GameConcentToKiyakuResponse( dictionary ,this);
    // MoveNext is guarded separately because C# forbids yield inside a try that has a catch. A
    // failure ends parsing after SetException.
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
