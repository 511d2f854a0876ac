/*
 * Builds a parameterless POST to game/ShowLoginBonusSpecial.do through the usual Create,
 * RequestFactory and RequestFactory_Common chain, with NetworkContext.commonURL as base and
 * "GameShowLoginBonusSpecial" as tag. GameShowLoginBonusSpecialResponse receives the bonus array.
 */
using UnityEngine;

public class GameShowLoginBonusSpecialRequest : ServerWebRequestFunctions
{

    //POST game/ShowLoginBonusSpecial.do

    //リクエストパラメータ なし

    //Constructor
    private GameShowLoginBonusSpecialRequest()
    {
        // There is nothing to store, so the constructor only binds the factory delegates used by
        // the base type.
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
    }

    public static GameShowLoginBonusSpecialRequest Create()
    {
        // Instances differ only by identity, as nothing is captured.
        return new GameShowLoginBonusSpecialRequest();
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
		// The path is appended to the base with no separator, giving
		// base/game/ShowLoginBonusSpecial.do when the base ends in a slash.
		string url = stBaseURL + "game/ShowLoginBonusSpecial.do";

		WWWForm wwwform = new WWWForm();

		ServerWebRequest web = new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameShowLoginBonusSpecial" , funcs);
		// The flags are set as for requests with fields: sessionExist true and ServerType SIM.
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
        return new GameShowLoginBonusSpecialResponse();
    }
}
