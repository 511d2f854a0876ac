/*
 * Builds the parameterless game/GetLoginBonus.do call. It posts an empty form to the unmodified
 * common base URL and requires an existing session. GameGetLoginBonusResponse carries the single
 * received bonus and an array for the calendar. The single object is allocated up front while the
 * array starts null, and both are filled by ServerResponseParseHelper when ParseResponse is
 * stepped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameGetLoginBonusRequest : ServerWebRequestFunctions
  {
    /// <summary>
    /// There are no parameters, so the constructor only binds the two factory delegates.
    /// </summary>
    private GameGetLoginBonusRequest()
    {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;
    }

    public static GameGetLoginBonusRequest Create()
    {
      return new GameGetLoginBonusRequest();
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      string url = stBaseURL+ "game/GetLoginBonus.do";
      // No fields are added, so the body is an empty form.
      var form = new WWWForm();

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "GameGetLoginBonus", 
        funcs );
      // A session is required; commonURL is used without the http: to https: rewrite.
      webRequest.sessionExist = true;
      webRequest.ServerType = SERVER_TYPE.SIM;
      return webRequest;
    }

    public ServerWebRequest RequestFactory(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs )
    {
      return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler,
          errmsgHandlerFatal, funcs, NetworkContext.commonURL );
    }

    public static ServerWebResponse ResponseFactory()
    {
      return new GameGetLoginBonusResponse();
    }
  }

public class GameGetLoginBonusResponse : ServerWebResponse
	{
  public SvLoginBonus	received_bonus;	//!< 連続ログインボーナス　
  public SvLoginBonus[]	bonus_calendar;	//!< 連続ログインボーナス情報(カレンダー)

	public GameGetLoginBonusResponse()
	  {
  		// received_bonus is allocated so it is non-null by default. bonus_calendar starts null, so
  		// readers must check it.
  		received_bonus = new SvLoginBonus();
  		bonus_calendar = null;

		__type = "GameGetLoginBonus";
	  }

  public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
    {
    //! パース実処理
    IEnumerator e=ServerResponseParseHelper.ParseClass_GameGetLoginBonusResponse( dictionary ,this);
    // MoveNext is guarded alone because C# forbids yield in a try with a catch. An exception goes
    // to SetException and ends parsing, and e itself is yielded after each step.
    while( true ) 
      {
      try 
        {
        if (!e.MoveNext() ) 
          { break; }
        }
      catch (System.Exception excep) 
        {
        SetException( excep);
        break;
        }
      yield return e;
    }
  }
}
