/*
 * Executes a gacha draw. The request posts gacha_id and c to game/GachaExec.do, and the response
 * carries the used item, the drawn items and heroes, the refreshed pack list and the free-draw
 * timestamps. Create fills both fields, the bound RequestFactory reads them when the request is
 * built, and ResponseFactory supplies an empty GameGachaExecResponse that ParseResponse fills
 * through ServerResponseParseHelper. Its structure matches the other request classes here,
 * differing only in URL, fields and response members.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ガチャの実行
/// </summary>
public class GameGachaExecRequest : ServerWebRequestFunctions {
    // ガチャID
    public int gacha_id;
    // 回数
    public int c;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private GameGachaExecRequest(
        int gacha_id,
        int c
        )
    {
        ReqFactoryDelegate = this.RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.gacha_id = gacha_id;
        this.c = c;
    }

    public static GameGachaExecRequest Create(
        int gacha_id,
        int c
        ) {
            // No range check is made on c or gacha_id; both are posted as decimal text, so c = 10
            // becomes "10".
            return new GameGachaExecRequest(gacha_id,c);
        }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエストURL
        string requestURL = stBaseURL + "game/GachaExec.do";

        // リクエストデータ作成
        WWWForm stWWWForm = new WWWForm();
        
        // ガチャID
        stWWWForm.AddField("gacha_id", gacha_id.ToString());
        // 回数
        stWWWForm.AddField("c", c.ToString());

        // リクエスト作成
        ServerWebRequest req = new ServerWebRequest(requestURL, stWWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGachaExec", funcs);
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
        return new GameGachaExecResponse();
    }

};

/// <summary>
/// ガチャの実行
/// </summary>
public class GameGachaExecResponse : ServerWebResponse
{
	// 使用したアイテム
	public SvItemData used_item;
	// 通常BOXがサービス終了になった際、ほしいものボックスを使用して結果出た時は 1
	public int is_present_box;
	// ほしいものボックスの中身が無くなったためボックスをリセットした旨
	public string auto_box_reset_msg;
	// ボックスをリセットした結果
	public string auto_box_reset_detail;
	// ほしいものBOXから出たExコンプ枠
	public int got_bonus;
	// ガチャアイテム
	public SvItemData[] items;
	// ガチャ英雄
	public SvUserHeroData[] heroes;
	// ガチャ一覧
	public SvGachaPack[] packs;
	// 1日のガチャ実行回数
	public int daily_count;
	// 無料ガチャ次回実施日時
	public long gachaFreeNextRecTs;
	// プレミアム無料ガチャ次回実施日時
	public long gachaFreePremiumTs;
	public int userGachaRemain;

	/// <summary>
	/// コンストラクタ（初期化のみ）
	/// </summary>
	public GameGachaExecResponse()
	{
		// 初期化
		used_item = new SvItemData();
		// Before parsing, scalars start at zero, strings at empty, used_item at an empty
		// SvItemData, and the three arrays at null, so code that reads a response must null-check
		// items, heroes and packs.
		is_present_box = 0;
		auto_box_reset_msg = string.Empty;
		auto_box_reset_detail = string.Empty;
		got_bonus = 0;
		items = null;
		heroes = null;
		packs = null;
		daily_count = 0;
		// Both timestamps start at 0L, which a reader cannot tell apart from a zero sent by the
		// server.
		gachaFreeNextRecTs = 0L;
		gachaFreePremiumTs = 0L;
		userGachaRemain = 0;
		__type = "GameGachaExec";
	}
	
	/// <summary>
	/// レスポンスデータ解析処理
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// The try covers only MoveNext, because C# forbids yield return inside a try with a catch;
		// a thrown exception goes to SetException and stops the loop.
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGachaExecResponse(dictionary,this);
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
