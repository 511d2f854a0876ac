/*
 * Builds the POST to game/UpgradeUserShipObj.do from a long UserShipObj id and an int target
 * level. Create stores both, and RequestFactory passes NetworkContext.commonURL to
 * RequestFactory_Common. That method posts them as text in a session request tagged
 * "GameUpgradeUserShipObj", and GameUpgradeUserShipObjResponse parses the reply.
 */
using UnityEngine;

public class GameUpgradeUserShipObjRequest : ServerWebRequestFunctions
{

    //POST game/UpgradeUserShipObj.do
    //リクエスト例： user_ship_obj_id=124&obj_level=2

    //リクエストパラメータ
    public long user_ship_obj_id;   //ランク上げしたい具のUserShipObj.idを指定する
    /// <summary>
    /// This is the level after the upgrade, not an increment; raising an object from level 1 sends
    /// obj_level=2.
    /// </summary>
    public int obj_level;   //ランク上げ後のレベルを指定する


    //Constructor
    private GameUpgradeUserShipObjRequest(long user_ship_obj_id, int obj_level)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);

        this.user_ship_obj_id = user_ship_obj_id;
        this.obj_level = obj_level;
    }

    /// <summary>
    /// Typed arguments mean the caller cannot pass non-numeric values, unlike the string-based move
    /// requests.
    /// </summary>
    public static GameUpgradeUserShipObjRequest Create(long user_ship_obj_id, int obj_level)
    {
        return new GameUpgradeUserShipObjRequest(user_ship_obj_id, obj_level);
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
		string url = stBaseURL + "game/UpgradeUserShipObj.do";

		WWWForm wwwform = new WWWForm();
		// The long and int values are formatted with ToString, so 124 and 2 post
		// user_ship_obj_id=124 and obj_level=2.
		wwwform.AddField("user_ship_obj_id", this.user_ship_obj_id.ToString() );
		wwwform.AddField("obj_level", this.obj_level.ToString() );

		ServerWebRequest web = new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUpgradeUserShipObj" , funcs);
		web.sessionExist = true;
        // The session flag and SIM server type are set after construction.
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
        return new GameUpgradeUserShipObjResponse();
    }
}
