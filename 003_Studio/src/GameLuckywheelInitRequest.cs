/*
 * Builds the parameterless game/LuckywheelInit.do call. Create takes no arguments,
 * RequestFactory_Common posts an empty form to the common base URL with http: rewritten to https:,
 * and an existing session is required. ResponseFactory returns a GameLuckywheelInitResponse.
 */
using UnityEngine;

public class GameLuckywheelInitRequest : ServerWebRequestFunctions
  {
    private GameLuckywheelInitRequest()
    {
      // Only the two factory delegates are bound, because there is no request data.
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;
    }

    public static GameLuckywheelInitRequest Create()
    {
      return new GameLuckywheelInitRequest();
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      string url = stBaseURL+ "game/LuckywheelInit.do";
      // The form gets no fields.
      var form = new WWWForm();

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "GameLuckywheelInit", 
        funcs );
      // It needs a session yet uses the https-rewritten base, which is unusual among the game/
      // calls here.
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
      // Every "http:" in commonURL becomes "https:" before the path is added.
      return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler,
          errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:","https:") );
    }

    public static ServerWebResponse ResponseFactory()
    {
      return new GameLuckywheelInitResponse();
    }
  }
