/*
 * Requests the lists of attack and defence GA battle logs with an empty form post to
 * game/GetGALog.do. Create only wires the factory delegates, because the request carries no
 * fields. The reply goes into GameGetGALogResponse, whose two arrays start null and are filled by
 * ServerResponseParseHelper via ParseResponse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 戦闘ログ一覧・報復対象情報取得リクエスト
/// </summary>
public class GameGetGALogRequest : ServerWebRequestFunctions {

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private GameGetGALogRequest()
    {
        // Stores the request builder, bound to this instance, and the static response builder in
        // the delegates inherited from ServerWebRequestFunctions.
        ReqFactoryDelegate = this.RequestFactory;
        RespFactoryDelegate = ResponseFactory;
    }

    public static GameGetGALogRequest Create() {
            return new GameGetGALogRequest();
        }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエストURL
        string requestURL = stBaseURL + "game/GetGALog.do";

        // リクエストデータ作成
        WWWForm stWWWForm = new WWWForm();
        

        // リクエスト作成
        ServerWebRequest req = new ServerWebRequest(requestURL, stWWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetGALog", funcs);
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
        return new GameGetGALogResponse();
    }

};

/// <summary>
/// 戦闘ログ一覧・報復対象情報取得レスポンス
/// </summary>
public class GameGetGALogResponse : ServerWebResponse
{
	// 攻撃ログ一覧
	public SvGABattleAttackLog[] logs_attack;
	// 防衛ログ一覧
	public SvGABattleDefenceLog[] logs_defence;

	/// <summary>
	/// コンストラクタ（初期化のみ）
	/// </summary>
	public GameGetGALogResponse()
	{
		// 初期化
		logs_attack = null;
		// logs_attack and logs_defence stay null unless the parser assigns them, so check each for
		// null before iterating.
		logs_defence = null;
		__type = "GameGetGALog";
	}
	
	/// <summary>
	/// レスポンスデータ解析処理
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Exceptions from the helper are caught around MoveNext only, because C# forbids yield
		// return in a try with a catch; SetException stores the error and the loop ends.
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGetGALogResponse(dictionary,this);
		while(true)
		{
			try {
				if(!e.MoveNext()) break; 
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			// The helper enumerator itself is yielded after each step it completes.
			yield return e;
		}
	}
};
