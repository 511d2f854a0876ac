/*
 * Prepares a GA battle by posting revenge_log_id and ready_count to game/ReadyGABattle.do, and
 * receives opponent data, point data, leader data and the next ready request cost. Create stores
 * the two values, and the bound RequestFactory reads them when the request is built.
 * ResponseFactory gives a response whose three objects are preset and whose cost starts at zero
 * until ServerResponseParseHelper fills it in ParseResponse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// トルレディリクエスト
/// </summary>
public class GameReadyGABattleRequest : ServerWebRequestFunctions {
    // 報復対象ID
    public long revenge_log_id;
    // ３回ボタンを押した時のみ 3 入ってくる
    public int ready_count;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private GameReadyGABattleRequest(
        long revenge_log_id,
        int ready_count
        )
    {
        ReqFactoryDelegate = this.RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.revenge_log_id = revenge_log_id;
        this.ready_count = ready_count;
    }

    public static GameReadyGABattleRequest Create(
        long revenge_log_id,
        int ready_count
        ) {
            // Values are passed through unchecked; a revenge_log_id of 0 is still posted as "0"
            // rather than being left out.
            return new GameReadyGABattleRequest(revenge_log_id,ready_count);
        }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエストURL
        string requestURL = stBaseURL + "game/ReadyGABattle.do";

        // リクエストデータ作成
        WWWForm stWWWForm = new WWWForm();
        
        // 報復対象ID
        stWWWForm.AddField("revenge_log_id", revenge_log_id.ToString());
        // ３回ボタンを押した時のみ 3 入ってくる
        stWWWForm.AddField("ready_count", ready_count.ToString());

        // リクエスト作成
        ServerWebRequest req = new ServerWebRequest(requestURL, stWWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameReadyGABattle", funcs);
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
        return new GameReadyGABattleResponse();
    }

};

/// <summary>
/// トルレディレスポンス
/// </summary>
public class GameReadyGABattleResponse : ServerWebResponse
{
	// 対戦相手データ
	public SvGABattleData opponent_data;
	// 戦闘力などポイント情報
	public SvPvPPointData points;
	// 対戦情報兼ランキング情報
	public SvPvPLeaderData leader;
	// 次回再抽選のコスト
	public int next_ready_req_cost;

	/// <summary>
	/// コンストラクタ（初期化のみ）
	/// </summary>
	public GameReadyGABattleResponse()
	{
		// 初期化
		opponent_data = new SvGABattleData();
		// opponent_data, points and leader start as empty objects rather than null, so reading
		// them after a parse that did not set them gives default members instead of a null
		// reference.
		points = new SvPvPPointData();
		leader = new SvPvPLeaderData();
		next_ready_req_cost = 0;
		// Matches the "GameReadyGABattle" name given to ServerWebRequest in RequestFactory_Common.
		__type = "GameReadyGABattle";
	}
	
	/// <summary>
	/// レスポンスデータ解析処理
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// C# forbids yield return inside a try that has a catch, so the try wraps just MoveNext;
		// an exception is passed to SetException and the loop breaks.
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameReadyGABattleResponse(dictionary,this);
		while(true)
		{
			try {
				if(!e.MoveNext()) break; 
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			// Each completed helper step yields the helper enumerator.
			yield return e;
		}
	}
};
