/*
 * Sends a gacha id to prepare a box reset and receives the box and lineup both before and after
 * the reset. The request keeps gacha_id in a field that RequestFactory_Common reads when the
 * request is built, and posts it as decimal text to game/GachaBoxResetPreparation.do under
 * NetworkContext.commonURL. The response presets both SvGachaBox objects, leaves both lineup
 * arrays null and sets the strings to empty until ServerResponseParseHelper fills them through
 * ParseResponse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ほしいものボックスのリセット準備
/// </summary>
public class GameGachaBoxResetPreparationRequest : ServerWebRequestFunctions {
    // ガチャID
    public int gacha_id;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private GameGachaBoxResetPreparationRequest(
        int gacha_id
        )
    {
        ReqFactoryDelegate = this.RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.gacha_id = gacha_id;
    }

    public static GameGachaBoxResetPreparationRequest Create(
        int gacha_id
        ) {
            // The id is not checked, so zero or negative ids go to the server as they are; for
            // example, -1 is posted as "-1".
            return new GameGachaBoxResetPreparationRequest(gacha_id);
        }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// リクエストデータ作成処理.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエストURL
        string requestURL = stBaseURL + "game/GachaBoxResetPreparation.do";

        // リクエストデータ作成
        WWWForm stWWWForm = new WWWForm();
        
        // ガチャID
        stWWWForm.AddField("gacha_id", gacha_id.ToString());

        // リクエスト作成
        ServerWebRequest req = new ServerWebRequest(requestURL, stWWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGachaBoxResetPreparation", funcs);
        // sessionExist and ServerType are set to the same values in every request class in this
        // document.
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
        return new GameGachaBoxResetPreparationResponse();
    }

};

/// <summary>
/// ほしいものボックスのリセット準備
/// </summary>
public class GameGachaBoxResetPreparationResponse : ServerWebResponse
{
	// リセット前のガチャ
	public SvGachaBox before_box_gacha;
	// リセット前のガチャ内容
	public SvGachaLineup[] before;
	// リセット後のガチャ
	public SvGachaBox after_box_gacha;
	// リセット後のガチャ内容
	public SvGachaLineup[] after;
	// メッセージ
	public string message;
	// webviewのURL
	public string webview_url;

	/// <summary>
	/// コンストラクタ（初期化のみ）
	/// </summary>
	public GameGachaBoxResetPreparationResponse()
	{
		// 初期化
		before_box_gacha = new SvGachaBox();
		// before and after stay null, not empty arrays, unless the parser assigns them, so any
		// reader must check for null before indexing or reading Length.
		before = null;
		after_box_gacha = new SvGachaBox();
		after = null;
		message = string.Empty;
		webview_url = string.Empty;
		__type = "GameGachaBoxResetPreparation";
	}
	
	/// <summary>
	/// レスポンスデータ解析処理
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Exceptions from the helper are caught around MoveNext only, since C# allows no yield
		// return inside a try with a catch; SetException records the failure and the loop stops.
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameGachaBoxResetPreparationResponse(dictionary,this);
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
