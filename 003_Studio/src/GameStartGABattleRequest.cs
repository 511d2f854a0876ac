/*
 * Starts a GA battle with an empty form post to game/StartGABattle.do and receives the new
 * ga_battle_id. The request has no fields, so Create only wires the factory delegates. The
 * response id starts at 0L and is set by ServerResponseParseHelper through ParseResponse, which
 * stores any exception with SetException. GameEndGABattleRequest.Create in this document takes a
 * ga_battle_id argument of the same long type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ットルスタートリクエスト
/// </summary>
public class GameStartGABattleRequest : ServerWebRequestFunctions {

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private GameStartGABattleRequest()
    {
        ReqFactoryDelegate = this.RequestFactory;
        RespFactoryDelegate = ResponseFactory;
    }

    public static GameStartGABattleRequest Create() {
            return new GameStartGABattleRequest();
        }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエストURL
        string requestURL = stBaseURL + "game/StartGABattle.do";

        // リクエストデータ作成
        WWWForm stWWWForm = new WWWForm();
        

        // リクエスト作成
        ServerWebRequest req = new ServerWebRequest(requestURL, stWWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameStartGABattle", funcs);
        // These are the same sessionExist and ServerType settings used by every request class in
        // this document.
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
        return new GameStartGABattleResponse();
    }

};

/// <summary>
/// ットルスタートレスポンス
/// </summary>
public class GameStartGABattleResponse : ServerWebResponse
{
	// 無名戦闘バトルID
	public long ga_battle_id;

	/// <summary>
	/// コンストラクタ（初期化のみ）
	/// </summary>
	public GameStartGABattleResponse()
	{
		// 初期化
		ga_battle_id = 0L;
		// A ga_battle_id of 0L cannot be told apart from an id the parser left unset.
		__type = "GameStartGABattle";
	}
	
	/// <summary>
	/// レスポンスデータ解析処理
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext runs inside the try, since C# forbids yield return in a try with a catch;
		// on failure SetException keeps the error and iteration stops.
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameStartGABattleResponse(dictionary,this);
		while(true)
		{
			try {
				if(!e.MoveNext()) break; 
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			// After each successful helper step, the helper enumerator is yielded.
			yield return e;
		}
	}
};
