/*
 * Builds the game/GetLeagueTerm.do call. One int, league_type, is posted as a form field to the
 * unmodified common base URL, and an existing session is required. GameGetLeagueTermResponse
 * gathers the schedule array, the ranking array and a rank_info string. All three are left at null
 * or empty until ServerResponseParseHelper fills them as ParseResponse is stepped, and a parse
 * exception is stored on the response.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameGetLeagueTermRequest : ServerWebRequestFunctions
  {
    public int league_type;
    /// <summary>
    /// The private constructor means the only way to build one is Create(league_type).
    /// </summary>
    private GameGetLeagueTermRequest( int in_league_type )
    {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;

      league_type = in_league_type;
    }

    public static GameGetLeagueTermRequest Create( int league_type)
    {
      return new GameGetLeagueTermRequest( league_type );
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      string url = stBaseURL+ "game/GetLeagueTerm.do";
      var form = new WWWForm();
      // The league type is sent as decimal text, for example 2 becomes "2".
      form.AddField("league_type", league_type.ToString());

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "GameGetLeagueTerm", 
        funcs );
      // A session is required; the request is sent without the https rewrite.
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
      return new GameGetLeagueTermResponse();
    }
  }

public class GameGetLeagueTermResponse : ServerWebResponse
	{
  public SvLeagueTerm[]	terms;	//!< リーグ戦開催スケジュール
  public SvLeagueRankingPlayer[]	ranking_players;	//!< リーグ戦ランキング
  public string	rank_info;	//!< ランキングの状況(開催日、ユーザー状況の情報が入ってます)

	public GameGetLeagueTermResponse()
	  {
  		// Both arrays start null, not empty. Code reading them must handle null when the helper
  		// does not assign them.
  		terms = null;
  		ranking_players = null;
  		// rank_info starts as string.Empty.
  		rank_info = string.Empty;

		__type = "GameGetLeagueTerm";
	  }

  public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
    {
    //! パース実処理
    IEnumerator e=ServerResponseParseHelper.ParseClass_GameGetLeagueTermResponse( dictionary ,this);
    // The try guards only MoveNext, because a yield inside a try with a catch is illegal. A
    // failure is recorded with SetException and ends iteration.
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
