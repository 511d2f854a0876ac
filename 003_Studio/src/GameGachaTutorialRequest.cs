/*
 * Builds the request for the game/GachaTutorial.do endpoint, which sends no form fields, and the
 * response that receives the resulting hero list. Create registers the two factory methods as
 * delegates. The request side appends the path to NetworkContext.commonURL and flags a
 * session-bound SIM request. The response side fills heroes through the parse helper.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameGachaTutorialRequest : ServerWebRequestFunctions
{

	private GameGachaTutorialRequest()
	{
  		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameGachaTutorialRequest Create()
	{
		return new GameGachaTutorialRequest();
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate
		, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal
		, ServerWebRequestFunctions funcs
		, string stBaseURL
		)
	{
		string			stURL = stBaseURL + "game/GachaTutorial.do";
		WWWForm			form  = new WWWForm();

		ServerWebRequest	request;
		request = new ServerWebRequest(stURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGachaTutorial", funcs);
		request.sessionExist = true;
		request.ServerType = SERVER_TYPE.SIM;

		return	request;
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate
		, ServerResponseDelegate rspErrDelegate
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandler
		, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal
		, ServerWebRequestFunctions funcs
		)
	{
		// commonURL starts as an empty string in NetworkContext, so it must be assigned before
		// this runs, or the URL is only the relative path.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGachaTutorialResponse();
	}
}

public class GameGachaTutorialResponse : ServerWebResponse
{
		/// <summary>
		/// Stays null until the parse helper assigns it, and stays null if parsing stops on an
		/// exception.
		/// </summary>
		public	SvUserHeroData[] heroes;

	public GameGachaTutorialResponse()
	{
    	heroes = null;
		__type = "GameGachaTutorial";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator	en;
		en = ServerResponseParseHelper.ParseClass_GameGachaTutorialResponse(dictionary, this);
		while (true)
		{
			try {
				if (! en.MoveNext())	break;
			} catch (System.Exception	ex) {
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
