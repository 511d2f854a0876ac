/*
 * Builds the game/GetLeagueResult.do call. Create takes one int, league_type, which is sent as a
 * form field to the unmodified common base URL with a session required.
 * GameGetLeagueResultResponse carries a single SvLeagueResult. It is allocated up front so the
 * field is never null before parsing, and it is filled by ServerResponseParseHelper as
 * ParseResponse is stepped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameGetLeagueResultRequest : ServerWebRequestFunctions
  {
    /// <summary>
    /// This is sent as its decimal text, with no range check here.
    /// </summary>
    public int league_type;
    private GameGetLeagueResultRequest( int in_league_type )
    {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;

      league_type = in_league_type;
    }

    public static GameGetLeagueResultRequest Create( int league_type)
    {
      return new GameGetLeagueResultRequest( league_type );
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      string url = stBaseURL+ "game/GetLeagueResult.do";
      var form = new WWWForm();
      // For example, league_type 1 is posted as "1".
      form.AddField("league_type", league_type.ToString());

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "GameGetLeagueResult", 
        funcs );
      // A session is required, unlike the account and login calls.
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
      // commonURL is used as is, with no http: to https: rewrite.
      return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler,
          errmsgHandlerFatal, funcs, NetworkContext.commonURL );
    }

    public static ServerWebResponse ResponseFactory()
    {
      return new GameGetLeagueResultResponse();
    }
  }

public class GameGetLeagueResultResponse : ServerWebResponse
	{
  public SvLeagueResult	result;	//!< リーグ戦結果

	public GameGetLeagueResultResponse()
	  {
  		// The result is created eagerly, so readers get an empty SvLeagueResult rather than null
  		// if the helper never assigns it.
  		result = new SvLeagueResult();

		__type = "GameGetLeagueResult";
	  }

  public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
    {
    //! パース実処理
    IEnumerator e=ServerResponseParseHelper.ParseClass_GameGetLeagueResultResponse( dictionary ,this);
    // Only MoveNext is inside the try, because yield cannot sit in a try with a catch. An
    // exception is stored and stops the loop.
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
