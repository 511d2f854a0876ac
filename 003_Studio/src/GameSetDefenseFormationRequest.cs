/*
 * Builds the POST to game/SetDefenseFormation.do from a ship id, a hero id and a sortie index, all
 * stored as strings by Create. RequestFactory passes NetworkContext.commonURL to
 * RequestFactory_Common, which posts them in a session request tagged "GameSetDefenseFormation".
 * GameSetDefenseFormationResponse parses the reply.
 */
using UnityEngine;

public class GameSetDefenseFormationRequest : ServerWebRequestFunctions
{

    //POST game/SetDefenseFormation.do
    //リクエスト例：user_ship_id=130&user_hero_id=0&sortie_index=0

    //リクエストパラメータ
    public string user_ship_id;   //防衛に設定したい艦のユニークID UserShip.id
    public string user_hero_id;   //防衛に設定したい艦に所属させたい英雄のユニークID
    /// <summary>
    /// Stored as a string, so a value such as "2" is sent exactly as typed; this class applies no
    /// range check.
    /// </summary>
    public string sortie_index;   //1～3


    //Constructor
    private GameSetDefenseFormationRequest(string user_ship_id, string user_hero_id, string sortie_index)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);

        this.user_ship_id = user_ship_id;
        this.user_hero_id = user_hero_id;
        this.sortie_index = sortie_index;
    }

    /// <summary>
    /// Arguments are taken in the order ship, hero, sortie; swapping two of the strings still
    /// compiles but posts them under the wrong field names.
    /// </summary>
    public static GameSetDefenseFormationRequest Create(string user_ship_id, string user_hero_id, string sortie_index)
    {
        return new GameSetDefenseFormationRequest(user_ship_id, user_hero_id, sortie_index);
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
		string url = stBaseURL + "game/SetDefenseFormation.do";

		WWWForm wwwform = new WWWForm();
		// These field names must match the server's parameter names; the order of the AddField
		// calls only sets their order in the body.
		wwwform.AddField("user_ship_id", this.user_ship_id );
		wwwform.AddField("user_hero_id", this.user_hero_id );
		wwwform.AddField("sortie_index", this.sortie_index );

		ServerWebRequest web = new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameSetDefenseFormation" , funcs);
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
        // A new response object is created on each call.
        return new GameSetDefenseFormationResponse();
    }
}
