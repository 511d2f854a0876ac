/*
 * Asks the server to reset the box of one gacha and receives the resulting SvGachaPack. Create
 * stores gacha_id and wires the factory delegates; RequestFactory later posts that id to
 * game/GachaBoxReset.do under NetworkContext.commonURL. The response is created empty by
 * ResponseFactory and filled by ServerResponseParseHelper in ParseResponse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ほしいものボックスのリセット
/// </summary>
public class GameGachaBoxResetRequest : ServerWebRequestFunctions {
    // ガチャID
    public int gacha_id;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private GameGachaBoxResetRequest(
        int gacha_id
        )
    {
        // Because RequestFactory is bound to this instance, the form reads gacha_id when the
        // request is built, so changing the public field after Create changes what is posted.
        ReqFactoryDelegate = this.RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.gacha_id = gacha_id;
    }

    public static GameGachaBoxResetRequest Create(
        int gacha_id
        ) {
            return new GameGachaBoxResetRequest(gacha_id);
        }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエストURL
        string requestURL = stBaseURL + "game/GachaBoxReset.do";

        // リクエストデータ作成
        WWWForm stWWWForm = new WWWForm();
        
        // ガチャID
        stWWWForm.AddField("gacha_id", gacha_id.ToString());

        // リクエスト作成
        ServerWebRequest req = new ServerWebRequest(requestURL, stWWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGachaBoxReset", funcs);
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
        return new GameGachaBoxResetResponse();
    }

};

/// <summary>
/// ほしいものボックスのリセット
/// </summary>
public class GameGachaBoxResetResponse : ServerWebResponse
{
	// ボックス仕様になっているガチャ
	public SvGachaPack pack;

	/// <summary>
	/// コンストラクタ（初期化のみ）
	/// </summary>
	public GameGachaBoxResetResponse()
	{
		// 初期化
		pack = new SvGachaPack();
		// The tag "GameGachaBoxReset" matches the name passed to ServerWebRequest in
		// RequestFactory_Common.
		__type = "GameGachaBoxReset";
	}
	
	/// <summary>
	/// レスポンスデータ解析処理
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// A helper exception ends the parse early: it is stored with SetException and the iterator
		// simply finishes, so no exception reaches the caller through MoveNext.
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGachaBoxResetResponse(dictionary,this);
		while(true)
		{
			try {
				if(!e.MoveNext()) break; 
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			// Each successful helper step is yielded as the helper enumerator itself.
			yield return e;
		}
	}
};
