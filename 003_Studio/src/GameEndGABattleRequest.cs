/*
 * Builds the form post that reports a finished GA battle to the server and defines the response
 * object that receives the result. Create stores twelve values in public fields and wires the
 * request and response factory delegates. When the request is built, RequestFactory supplies
 * NetworkContext.commonURL as the base and RequestFactory_Common reads the fields at that moment,
 * so edits to the fields after Create still reach the form. The response starts with an empty
 * SvGAResultData and is filled by ServerResponseParseHelper through ParseResponse, which records
 * any parse exception with SetException instead of letting it escape.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ットルエンドリクエスト
/// </summary>
public class GameEndGABattleRequest : ServerWebRequestFunctions {
    // 無名戦闘バトルID
    public long ga_battle_id;
    // 勝利延長戦
    public int is_success1;
    public int is_success2;
    public int is_success3;
    // ドロップ（延長戦含め、s1のみ入ってくる）
    public int gold;
    public int food;
    // 戦闘時間
    public int battle_time;
    // リプレイ用初フレーム
    public string replay_start_frame;
    // リプレイ用終了フレーム
    public string replay_end_frame;
    // リプレイ用パラメータ（オブジェクト）
    public string object_param;
    // リプレイ用ダメージ統計
    public string damage;
    // バトル開始時の戦闘力
    public string fighting_power;


    /// <summary>
    /// コンストラクタ
    /// </summary>
    private GameEndGABattleRequest(
        long ga_battle_id,
        int is_success1,
        int is_success2,
        int is_success3,
        int gold,
        int food,
        int battle_time,
        string replay_start_frame,
        string replay_end_frame,
        string object_param,
        string damage,
        string fighting_power
        )
    {
        // The request delegate is bound to this instance, so the form is built from this object's
        // fields; the response delegate is static because creating an empty response needs no
        // request state.
        ReqFactoryDelegate = this.RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.ga_battle_id = ga_battle_id;
        this.is_success1 = is_success1;
        this.is_success2 = is_success2;
        this.is_success3 = is_success3;
        this.gold = gold;
        this.food = food;
        this.battle_time = battle_time;
        this.replay_start_frame = replay_start_frame;
        this.replay_end_frame = replay_end_frame;
        this.object_param = object_param;
        this.damage = damage;
        this.fighting_power = fighting_power;
    }

    /// <summary>
    /// The constructor is private, so Create is the only way to get an instance from outside the
    /// class; the arguments go through unchanged, with no validation.
    /// </summary>
    public static GameEndGABattleRequest Create(
        long ga_battle_id,
        int is_success1,
        int is_success2,
        int is_success3,
        int gold,
        int food,
        int battle_time,
        string replay_start_frame,
        string replay_end_frame,
        string object_param,
        string damage,
        string fighting_power
        ) {
            return new GameEndGABattleRequest(ga_battle_id,is_success1,is_success2,is_success3,gold,food,battle_time,replay_start_frame,replay_end_frame,object_param,damage,fighting_power);
        }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエストURL
        string requestURL = stBaseURL + "game/EndGABattle.do";

        // リクエストデータ作成
        WWWForm stWWWForm = new WWWForm();

        // 無名戦闘バトルID
        stWWWForm.AddField("ga_battle_id", ga_battle_id.ToString());
        // 勝利延長戦
        stWWWForm.AddField("is_success1", is_success1.ToString());
        // The three is_success values are sent as decimal text; for example, is_success2 = 1
        // becomes the string "1".
        stWWWForm.AddField("is_success2", is_success2.ToString());
        stWWWForm.AddField("is_success3", is_success3.ToString());
        // ドロップ（延長戦含め、s1のみ入ってくる）
        stWWWForm.AddField("gold", gold.ToString());
        stWWWForm.AddField("food", food.ToString());
        // 戦闘時間
        stWWWForm.AddField("battle_time", battle_time.ToString());
        // リプレイ用初フレーム
        stWWWForm.AddField("replay_start_frame", replay_start_frame);
        // リプレイ用終了フレーム
        stWWWForm.AddField("replay_end_frame", replay_end_frame);
        // リプレイ用パラメータ（オブジェクト）
        stWWWForm.AddField("object_param", object_param);
        // リプレイ用ダメージ統計
        stWWWForm.AddField("damage", damage);
        // バトル開始時の戦闘力
        stWWWForm.AddField("fighting_power", fighting_power);
        

        // リクエスト作成
        ServerWebRequest req = new ServerWebRequest(requestURL, stWWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameEndGABattle", funcs);
        // The name "GameEndGABattle" passed to ServerWebRequest is the same string the response
        // constructor stores in __type; keep the two in step if either changes.
        req.sessionExist = true;
        req.ServerType = SERVER_TYPE.SIM;
        return req;
    }

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        // The base URL and path are joined by plain concatenation, so NetworkContext.commonURL
        // must end with a separator: a base ending in "/api/" yields
        // ".../api/game/EndGABattle.do".
        return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.commonURL);
    }
    
    /// <summary>
    /// レスポンスデータ作成処理.
    /// </summary>
    public static ServerWebResponse ResponseFactory()
    {
        return new GameEndGABattleResponse();
    }

};

/// <summary>
/// ットルエンドレスポンス
/// </summary>
public class GameEndGABattleResponse : ServerWebResponse
{
	// 結果データ
	public SvGAResultData result;

	/// <summary>
	/// コンストラクタ（初期化のみ）
	/// </summary>
	public GameEndGABattleResponse()
	{
		// 初期化
		result = new SvGAResultData();
		__type = "GameEndGABattle";
	}
	
	/// <summary>
	/// レスポンスデータ解析処理
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// C# forbids yield return inside a try block that has a catch, so only MoveNext runs under
		// the try and the yield sits outside it; a thrown exception is stored with SetException
		// and ends the loop, so the caller sees a normal finish and must check the stored
		// exception.
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameEndGABattleResponse(dictionary,this);
		while(true)
		{
			try {
				if(!e.MoveNext()) break; 
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			// After each successful step, the helper enumerator object itself is yielded to
			// whatever drives this iterator.
			yield return e;
		}
	}
};
