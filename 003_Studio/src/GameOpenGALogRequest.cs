/*
 * Posts the ids of opened defence logs to game/OpenGALog.do and expects a response with no data
 * fields. Create keeps the caller's array reference, and RequestFactory_Common reads it only when
 * the request is built, so changes made to the array in between are posted. GameOpenGALogResponse
 * only carries the type tag and runs ParseResponse through ServerResponseParseHelper.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 受けた攻撃ログを既読ステータスに更新リクエスト
/// </summary>
public class GameOpenGALogRequest : ServerWebRequestFunctions {
    // 開いた防衛ログID（配列）
    public long[] defence_log_ids;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private GameOpenGALogRequest(
        long[] defence_log_ids
        )
    {
        ReqFactoryDelegate = this.RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        // The array is stored by reference, not copied.
        this.defence_log_ids = defence_log_ids;
    }

    public static GameOpenGALogRequest Create(
        long[] defence_log_ids
        ) {
            return new GameOpenGALogRequest(defence_log_ids);
        }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエストURL
        string requestURL = stBaseURL + "game/OpenGALog.do";

        // リクエストデータ作成
        WWWForm stWWWForm = new WWWForm();
        
        // 開いた防衛ログID（配列）
        if(defence_log_ids != null && defence_log_ids.Length > 0)
        {
            // Each id is added as its own field under the same name, defence_log_ids, so ids {5,
            // 9} post two fields, "5" and "9"; a null or empty array adds none, and the form is
            // sent with no fields.
            foreach(long iter in defence_log_ids)
            {
                stWWWForm.AddField("defence_log_ids", iter.ToString());
            }
        }

        // リクエスト作成
        ServerWebRequest req = new ServerWebRequest(requestURL, stWWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameOpenGALog", funcs);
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
        return new GameOpenGALogResponse();
    }

};

/// <summary>
/// 受けた攻撃ログを既読ステータスに更新レスポンス
/// </summary>
public class GameOpenGALogResponse : ServerWebResponse
{

	/// <summary>
	/// コンストラクタ（初期化のみ）
	/// </summary>
	public GameOpenGALogResponse()
	{
		// 初期化
		__type = "GameOpenGALog";
	}
	
	/// <summary>
	/// レスポンスデータ解析処理
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext is inside the try, because C# disallows yield return in a try with a
		// catch; any helper exception is handed to SetException and ends the loop.
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameOpenGALogResponse(dictionary,this);
		while(true)
		{
			try {
				if(!e.MoveNext()) break; 
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			// Yields the helper enumerator after every successful step.
			yield return e;
		}
	}
};
