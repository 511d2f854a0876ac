/*
 * Builds the POST to game/MoveUserShip.do carrying four string values: ship ids, pos_x, pos_y and
 * placement ids. Create stores them and RequestFactory supplies NetworkContext.commonURL.
 * RequestFactory_Common then posts them as form fields in a session request tagged
 * "GameMoveUserShip", whose reply GameMoveUserShipResponse parses.
 */
using UnityEngine;

public class GameMoveUserShipRequest : ServerWebRequestFunctions
{

    //POST game/MoveUserShip.do
    //リクエスト例： user_ship_ids=YI_3_7,WP_1_9&pos_x=1&pos_y=4&placement_ids=0,0

    //リクエストパラメータ
    public string user_ship_ids;        //艦の配置IDのストリング 固定3
    /// <summary>
    /// pos_x and pos_y are strings too, so coordinates arrive already formatted, such as "1" and
    /// "4" in the request example.
    /// </summary>
    public string pos_x;        //UserShip.pos_xを指定する
    public string pos_y;        //UserShip.pos_yを指定する
    /// <summary>
    /// In the request example, both comma lists hold two entries each.
    /// </summary>
    public string placement_ids;      //UserShipObj.idを指定するストリング 固定3


    //Constructor
    private GameMoveUserShipRequest(string user_ship_ids, string pos_x, string pos_y, string placement_ids)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);

        this.user_ship_ids = user_ship_ids;
        this.pos_x = pos_x;
        this.pos_y = pos_y;
        this.placement_ids = placement_ids;
    }

    public static GameMoveUserShipRequest Create(string user_ship_ids, string pos_x, string pos_y, string placement_ids)
    {
        return new GameMoveUserShipRequest(user_ship_ids, pos_x, pos_y, placement_ids);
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
		// The path is appended directly to stBaseURL, which must supply any trailing separator.
		string url = stBaseURL + "game/MoveUserShip.do";

		WWWForm wwwform = new WWWForm();
		// Values are posted exactly as the caller formatted them, with no parsing or checks in
		// this class.
		wwwform.AddField("user_ship_ids", this.user_ship_ids );
		wwwform.AddField("pos_x", this.pos_x );
		wwwform.AddField("pos_y", this.pos_y );
		wwwform.AddField("placement_ids", this.placement_ids );

		ServerWebRequest web = new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMoveUserShip" , funcs);
		// sessionExist and ServerType are set after construction, so they hold these values
		// whatever the ServerWebRequest constructor set.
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
        return new GameMoveUserShipResponse();
    }
}
