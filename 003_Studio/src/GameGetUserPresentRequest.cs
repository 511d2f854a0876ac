/*
 * Builds the parameterless call to game/GetUserPresent.do. Create calls the private constructor,
 * which hooks RequestFactory and ResponseFactory into the base class delegates. Invoking the
 * request delegate passes commonURL, with no scheme change, to RequestFactory_Common, which
 * returns a request with an empty form, sessionExist set and the SIM server type.
 */
using UnityEngine;


public class GameGetUserPresentRequest : ServerWebRequestFunctions
{

    private GameGetUserPresentRequest()
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
    }

    public static GameGetUserPresentRequest Create()
    {
        return new GameGetUserPresentRequest();
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "game/GetUserPresent.do";
        WWWForm www = new WWWForm();
        ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetUserPresent", funcs);
        to.sessionExist = true;
        to.ServerType = SERVER_TYPE.SIM;
        return to;
    }

    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
    }

    public static ServerWebResponse ResponseFactory()
    {
        return new GameGetUserPresentResponse();
    }
}
