/*
 * Builds a POST with no fields to game/ShowLoginBonus.do, sent with sessionExist to
 * SERVER_TYPE.SIM under the tag "GameShowLoginBonus". Its reply is parsed by
 * GameShowLoginBonusResponse, which carries received_bonus and bonus_calendar.
 */
using UnityEngine;

public class GameShowLoginBonusRequest : ServerWebRequestFunctions
{

    //POST
    //game/ShowLoginBonus.do

    //リクエストパラメータ なし

    //Constructor
    private GameShowLoginBonusRequest()
    {
        // Binding both factory delegates is all construction does here, as the endpoint takes no
        // parameters.
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
    }

    public static GameShowLoginBonusRequest Create()
    {
        return new GameShowLoginBonusRequest();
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
		string url = stBaseURL + "game/ShowLoginBonus.do";

		// The form stays empty but is still passed, keeping the same ServerWebRequest constructor
		// call as requests that have fields.
		WWWForm wwwform = new WWWForm();

		ServerWebRequest web = new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameShowLoginBonus" , funcs);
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

    //Response ファクトリ
    public static ServerWebResponse ResponseFactory()
    {
        // Each call returns a new response whose received_bonus starts as an empty SvLoginBonus
        // and whose bonus_calendar starts as null.
        return new GameShowLoginBonusResponse();
    }
}
