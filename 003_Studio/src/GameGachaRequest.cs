/*
 * Fetches the gacha list with an empty form post to game/Gacha.do and holds the reply in
 * GameGachaResponse. The request has no fields, so Create only wires the factory delegates.
 * RequestFactory joins NetworkContext.commonURL with the path, and ParseResponse hands the reply
 * dictionary to ServerResponseParseHelper, recording any exception through SetException.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ガチャ一覧
/// </summary>
public class GameGachaRequest : ServerWebRequestFunctions {

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private GameGachaRequest()
    {
        ReqFactoryDelegate = this.RequestFactory;
        RespFactoryDelegate = ResponseFactory;
    }

    /// <summary>
    /// Each call returns a new instance; the class holds no fields, so there is no request state to
    /// share.
    /// </summary>
    public static GameGachaRequest Create() {
            return new GameGachaRequest();
        }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエストURL
        string requestURL = stBaseURL + "game/Gacha.do";

        // リクエストデータ作成
        WWWForm stWWWForm = new WWWForm();
        

        // リクエスト作成
        ServerWebRequest req = new ServerWebRequest(requestURL, stWWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGacha", funcs);
        req.sessionExist = true;
        req.ServerType = SERVER_TYPE.SIM;
        return req;
    }

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.commonURL);
    }
    
    /// <summary>
    /// レスポンスデータ作成処理.
    /// </summary>
    public static ServerWebResponse ResponseFactory()
    {
        return new GameGachaResponse();
    }

};

/// <summary>
/// ガチャ一覧
/// </summary>
public class GameGachaResponse : ServerWebResponse
{
	// ガチャ一覧
	public SvGachaPack[] packs;
	// コンプサイクル数
	public int cp_num;
	// 英雄スクロール数
	public int ticket_num;
	// ラインナップ決定説明文言
	public string lineup_explanation;
	// 1日のガチャ実行回数
	public int daily_count;
	// 無料ガチャ次回実施日時
	public long gachaFreeNextRecTs;
	// プレミアム無料ガチャ時刻
	public long gachaFreePremiumTs;
	public int userGachaRemain;

	/// <summary>
	/// コンストラクタ（初期化のみ）
	/// </summary>
	public GameGachaResponse()
	{
		// 初期化
		packs = null;
		// Before parsing, packs is null while the counts start at zero and lineup_explanation at
		// empty, so packs is the only member that needs a null check if the parse did not set it.
		cp_num = 0;
		ticket_num = 0;
		lineup_explanation = string.Empty;
		daily_count = 0;
		gachaFreeNextRecTs = 0L;
		gachaFreePremiumTs = 0L;
		userGachaRemain = 0;
		// "GameGacha" is the same name that RequestFactory_Common passes to ServerWebRequest.
		__type = "GameGacha";
	}
	
	/// <summary>
	/// レスポンスデータ解析処理
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext sits in the try, since C# allows no yield return inside a try with a
		// catch; on an exception the loop breaks after SetException.
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGachaResponse(dictionary,this);
		while(true)
		{
			try {
				if(!e.MoveNext()) break; 
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
};
