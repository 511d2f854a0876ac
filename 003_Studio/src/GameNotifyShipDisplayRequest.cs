/*
 * Builds a parameterless POST to game/NotifyShipDisplay.do. The form stays empty, the request is
 * marked with sessionExist and sent to SERVER_TYPE.SIM, and GameNotifyShipDisplayResponse handles
 * the reply.
 */
using UnityEngine;

public class GameNotifyShipDisplayRequest : ServerWebRequestFunctions
{

    //POST game/NotifyShipDisplay.do

    //リクエストパラメータなし

    //Constructor
    private GameNotifyShipDisplayRequest()
    {
        // With no parameters, the constructor's only job is binding the two factory delegates that
        // the base type calls.
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
    }

    /// <summary>
    /// Every instance is alike, since nothing is captured.
    /// </summary>
    public static GameNotifyShipDisplayRequest Create()
    {
        return new GameNotifyShipDisplayRequest();
    }

	//URL設定が共通のものはServerWebAccessManagerWebAPI.csに記載。
	public ServerWebRequest RequestFactory_Common(
		 ServerResponseDelegate rspDelegate
		,ServerResponseDelegate rspErrDelegate
		,ServerWebAccessManager.ErrorMessageHandler errmsgHandler
		,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal
		,ServerWebRequestFunctions funcs
		,string stBaseURL
		)
	{
		string url = stBaseURL + "game/NotifyShipDisplay.do";

		// An empty WWWForm is still created and passed, so the request goes out as a POST with no
		// fields.
		WWWForm wwwform = new WWWForm();

		ServerWebRequest web = new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameNotifyShipDisplay" , funcs);
		web.sessionExist = true;
        web.ServerType = SERVER_TYPE.SIM;

		return web;
	}
	 //Request ファクトリ
	public ServerWebRequest RequestFactory(
		 ServerResponseDelegate rspDelegate
		,ServerResponseDelegate rspErrDelegate
		,ServerWebAccessManager.ErrorMessageHandler errmsgHandler
		,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal
		,ServerWebRequestFunctions funcs
		)
	{
		// Uses the shared NetworkContext.commonURL base.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

    //Response ファクトリ
    public static ServerWebResponse ResponseFactory()
    {
        return new GameNotifyShipDisplayResponse();
    }
}
