/*
 * Builds the POST to game/MoveUserShipObj.do from two strings: a ship id and a comma-separated
 * list of placement ids. Create stores them and the constructor binds the factory delegates.
 * RequestFactory then supplies NetworkContext.commonURL to RequestFactory_Common, which posts both
 * in a session request tagged "GameMoveUserShipObj". GameMoveUserShipObjResponse parses the reply.
 */
using UnityEngine;

public class GameMoveUserShipObjRequest : ServerWebRequestFunctions
{
    //POST game/MoveUserShipObj.do
    //リクエスト例： user_ship_id=1&user_ship_obj_ids=3,6

    //リクエストパラメータ

    public string user_ship_id;     //移動したい使用艦のUserShip.idを指定する
    public string user_ship_obj_ids;//設備の配置ID 固定4 配置ID=UserShipObj.id


    //Constructor
    private GameMoveUserShipObjRequest(string user_ship_id, string user_ship_obj_ids)
    {
        // Bound here so the base type can call back into this instance's RequestFactory and the
        // static ResponseFactory.
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);

        this.user_ship_id = user_ship_id;
        this.user_ship_obj_ids = user_ship_obj_ids;
    }

    /// <summary>
    /// Both values are kept as strings, so callers must format them; for example, ids 3 and 6 are
    /// passed as "3,6".
    /// </summary>
    public static GameMoveUserShipObjRequest Create(string user_ship_id, string user_ship_obj_ids)
    {
        return new GameMoveUserShipObjRequest(user_ship_id, user_ship_obj_ids);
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
		string url = stBaseURL + "game/MoveUserShipObj.do";

		WWWForm wwwform = new WWWForm();
		// Strings are posted as given, with no conversion or joining here, so the list format is
		// entirely up to the caller.
		wwwform.AddField("user_ship_id", this.user_ship_id );
		wwwform.AddField("user_ship_obj_ids", this.user_ship_obj_ids );

		ServerWebRequest web = new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMoveUserShipObj" , funcs);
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
        return new GameMoveUserShipObjResponse();
    }
}
