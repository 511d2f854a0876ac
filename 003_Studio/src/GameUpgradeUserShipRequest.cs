/*
 * Builds the POST to game/UpgradeUserShip.do from a long UserShip id plus an int position,
 * placement id and target ship level. Create stores the five values and the constructor binds the
 * factory delegates. RequestFactory_Common, given NetworkContext.commonURL by RequestFactory,
 * posts each value as text in a session request tagged "GameUpgradeUserShip".
 * GameUpgradeUserShipResponse parses the reply into an array of ship data.
 */
using UnityEngine;

public class GameUpgradeUserShipRequest : ServerWebRequestFunctions
{

    //POST game/UpgradeUserShip.do
    //リクエスト例：user_ship_id=129&pos_x=2&pos_y=2&placement_id=0&ship_level=10

    //リクエストパラメータ
    public long user_ship_id;   //ランク上げしたい使用艦のUserShip.idを指定する
    /// <summary>
    /// The position travels with the upgrade; the request example sends pos_x=2 and pos_y=2.
    /// </summary>
    public int pos_x;   //配置したい場所xを指定する UserShip.pos.x)
    public int pos_y;   //配置したい場所yを指定する
    /// <summary>
    /// Declared as int while user_ship_id is a long, so a placement id beyond int range cannot be
    /// passed here.
    /// </summary>
    public int placement_id;  //配置したい使用艦のUserShipObj.idを指定する
    public int ship_level;   //ランク上げ後のレベルを指定する


    //Constructor
    private GameUpgradeUserShipRequest(long user_ship_id, int pos_x, int pos_y, int placement_id, int ship_level)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);

        this.user_ship_id = user_ship_id;
        this.pos_x = pos_x;
        this.pos_y = pos_y;
        this.placement_id = placement_id;
        this.ship_level = ship_level;
    }

    /// <summary>
    /// Parameters come in the order id, x, y, placement, level; x and y are both int, so swapping
    /// them compiles without any warning.
    /// </summary>
    public static GameUpgradeUserShipRequest Create(long user_ship_id, int pos_x, int pos_y, int placement_id, int ship_level)
    {
        return new GameUpgradeUserShipRequest(user_ship_id, pos_x, pos_y, placement_id, ship_level);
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
		string url = stBaseURL + "game/UpgradeUserShip.do";

		WWWForm wwwform = new WWWForm();
		// Each number goes through ToString, so the example values post user_ship_id=129, pos_x=2,
		// pos_y=2, placement_id=0 and ship_level=10.
		wwwform.AddField("user_ship_id", this.user_ship_id.ToString() );
		wwwform.AddField("pos_x", this.pos_x.ToString() );
		wwwform.AddField("pos_y", this.pos_y.ToString() );
		wwwform.AddField("placement_id", this.placement_id.ToString() );
		wwwform.AddField("ship_level", this.ship_level.ToString() );

		ServerWebRequest web = new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUpgradeUserShip" , funcs);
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
        // The returned response starts with ships set to null.
        return new GameUpgradeUserShipResponse();
    }
}
