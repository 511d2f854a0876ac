/*
 * Saves a GA deck by posting three ship ids, three hero ids, three sortie indices and is_defense
 * to game/SetGADeck.do; the response has no data fields. The nine string values are posted exactly
 * as given, grouped by the suffixes 1 to 3. Create copies all ten arguments into public fields,
 * and the bound RequestFactory reads them when the request is built. ParseResponse runs
 * ServerResponseParseHelper and stores any exception through SetException.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ットルディッキットリクエスト
/// </summary>
public class GameSetGADeckRequest : ServerWebRequestFunctions {
    // 配置の艦娘
    public string user_ship_id_1;
    public string user_ship_id_2;
    public string user_ship_id_3;
    // ３つの英雄
    public string user_hero_id_1;
    public string user_hero_id_2;
    public string user_hero_id_3;
    // ３つの出撃場所
    public string sortie_index_1;
    public string sortie_index_2;
    public string sortie_index_3;
    // 防衛と攻撃判定
    public int is_defense;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private GameSetGADeckRequest(
        string user_ship_id_1,
        string user_ship_id_2,
        string user_ship_id_3,
        string user_hero_id_1,
        string user_hero_id_2,
        string user_hero_id_3,
        string sortie_index_1,
        string sortie_index_2,
        string sortie_index_3,
        int is_defense
        )
    {
        // The request delegate is bound to this instance, so the form uses whatever the ten fields
        // hold when the request is built, not what they held at Create.
        ReqFactoryDelegate = this.RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.user_ship_id_1 = user_ship_id_1;
        this.user_ship_id_2 = user_ship_id_2;
        this.user_ship_id_3 = user_ship_id_3;
        this.user_hero_id_1 = user_hero_id_1;
        this.user_hero_id_2 = user_hero_id_2;
        this.user_hero_id_3 = user_hero_id_3;
        this.sortie_index_1 = sortie_index_1;
        this.sortie_index_2 = sortie_index_2;
        this.sortie_index_3 = sortie_index_3;
        // is_defense is the only int field and is converted with ToString when the form is built;
        // for example, 1 posts "1".
        this.is_defense = is_defense;
    }

    public static GameSetGADeckRequest Create(
        string user_ship_id_1,
        string user_ship_id_2,
        string user_ship_id_3,
        string user_hero_id_1,
        string user_hero_id_2,
        string user_hero_id_3,
        string sortie_index_1,
        string sortie_index_2,
        string sortie_index_3,
        int is_defense
        ) {
            // Argument order matters: all nine strings share one type, so swapping two of them
            // still compiles and silently posts a value under the wrong field name.
            return new GameSetGADeckRequest(user_ship_id_1,user_ship_id_2,user_ship_id_3,user_hero_id_1,user_hero_id_2,user_hero_id_3,sortie_index_1,sortie_index_2,sortie_index_3,is_defense);
        }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエストURL
        string requestURL = stBaseURL + "game/SetGADeck.do";

        // リクエストデータ作成
        WWWForm stWWWForm = new WWWForm();

        // 配置の艦娘
        stWWWForm.AddField("user_ship_id_1", user_ship_id_1);
        // The string fields are added without conversion; WWWForm receives exactly the text given
        // to Create, with no check that it is numeric.
        stWWWForm.AddField("user_ship_id_2", user_ship_id_2);
        stWWWForm.AddField("user_ship_id_3", user_ship_id_3);
        // ３つの英雄
        stWWWForm.AddField("user_hero_id_1", user_hero_id_1);
        stWWWForm.AddField("user_hero_id_2", user_hero_id_2);
        stWWWForm.AddField("user_hero_id_3", user_hero_id_3);
        // ３つの出撃場所
        stWWWForm.AddField("sortie_index_1", sortie_index_1);
        stWWWForm.AddField("sortie_index_2", sortie_index_2);
        stWWWForm.AddField("sortie_index_3", sortie_index_3);
        // 防衛と攻撃判定
        stWWWForm.AddField("is_defense", is_defense.ToString());
        

        // リクエスト作成
        ServerWebRequest req = new ServerWebRequest(requestURL, stWWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameSetGADeck", funcs);
        req.sessionExist = true;
        req.ServerType = SERVER_TYPE.SIM;
        return req;
    }

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        // Joins NetworkContext.commonURL and "game/SetGADeck.do" by plain concatenation, so the
        // base must end with a separator.
        return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.commonURL);
    }
    
    /// <summary>
    /// レスポンスデータ作成処理.
    /// </summary>
    public static ServerWebResponse ResponseFactory()
    {
        return new GameSetGADeckResponse();
    }

};

/// <summary>
/// ットルディッキットレスポンス
/// </summary>
public class GameSetGADeckResponse : ServerWebResponse
{

	/// <summary>
	/// コンストラクタ（初期化のみ）
	/// </summary>
	public GameSetGADeckResponse()
	{
		// 初期化
		__type = "GameSetGADeck";
	}
	
	/// <summary>
	/// レスポンスデータ解析処理
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// The try wraps only MoveNext, because C# disallows yield return inside a try with a
		// catch; a helper exception is recorded with SetException and the loop ends.
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameSetGADeckResponse(dictionary,this);
		while(true)
		{
			try {
				if(!e.MoveNext()) break; 
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			// Yields the helper enumerator once per completed step.
			yield return e;
		}
	}
};
