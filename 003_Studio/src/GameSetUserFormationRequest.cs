/*
 * Builds the POST to game/SetUserFormation.do from a ship id, a hero id and a sortie index as
 * strings, plus an integer is_defense flag. Create stores them and the constructor binds the
 * factory delegates. RequestFactory_Common posts all four, with NetworkContext.commonURL as base,
 * in a session request tagged "GameSetUserFormation" that GameSetUserFormationResponse parses.
 */
using UnityEngine;

public class GameSetUserFormationRequest : ServerWebRequestFunctions
{

    //POST game/SetUserFormation.do
    //リクエスト例：user_ship_id=131&user_hero_id=2&sortie_index=2&is_defense=0

    //リクエストパラメータ
    public string user_ship_id;   //艦籍に登録したい艦のUserShip.id
    public string user_hero_id;   //艦籍に登録したい艦に所属させたい英雄のユニークID
    public string sortie_index;   //1～3
    /// <summary>
    /// Unlike the other three values, this is an int converted with ToString when posted; for
    /// example, 0 posts is_defense=0, as in the request example.
    /// </summary>
    public int is_defense;       //1は防衛任務にあてはめる処理 値は必要ないが、設定しないとエラーになる。


    //Constructor
    private GameSetUserFormationRequest(string user_ship_id, string user_hero_id, string sortie_index, int is_defense)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);

        this.user_ship_id = user_ship_id;
        this.user_hero_id = user_hero_id;
        this.sortie_index = sortie_index;
        this.is_defense = is_defense;
    }

    /// <summary>
    /// is_defense is the only typed argument; the three strings reach the form unchanged.
    /// </summary>
    public static GameSetUserFormationRequest Create(string user_ship_id, string user_hero_id, string sortie_index, int is_defense)
    {
        return new GameSetUserFormationRequest(user_ship_id, user_hero_id, sortie_index, is_defense);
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
		string url = stBaseURL + "game/SetUserFormation.do";

		WWWForm wwwform = new WWWForm();
		wwwform.AddField("user_ship_id", this.user_ship_id );
		wwwform.AddField("user_hero_id", this.user_hero_id );
		wwwform.AddField("sortie_index", this.sortie_index );
		// Posted on every call, because is_defense is an int and always holds a value, so no
		// request from this class can leave it out.
		wwwform.AddField("is_defense", this.is_defense.ToString() );

		ServerWebRequest web = new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameSetUserFormation" , funcs);
		// The request is marked with sessionExist and targets SERVER_TYPE.SIM, like the other
		// requests here.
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
		// Same base URL binding as every other request in this set.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

    //Response ファクトリ
    public static ServerWebResponse ResponseFactory()
    {
        return new GameSetUserFormationResponse();
    }
}
