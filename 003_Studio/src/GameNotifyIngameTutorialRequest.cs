/*
 * Reports one in-game tutorial id to game/NotifyIngameTutorial.do and provides an empty response
 * type for the reply. Create captures the id. The base class later calls RequestFactory, which
 * supplies commonURL to RequestFactory_Common, and that method puts the id into the form. The
 * response holds no data fields and only runs the parse helper, keeping any exception it raises.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameNotifyIngameTutorialRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Identifies the tutorial being reported and is copied into the form as text; for example, 12
	/// is sent as "12".
	/// </summary>
	public	int	    ingame_id;

	private GameNotifyIngameTutorialRequest(int ingame_id)
	{
  		// Registering both factories in the constructor lets the base class build the request and
  		// the response without further setup. Create is the only way to get an instance.
  		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.ingame_id = ingame_id;
	}

	public static GameNotifyIngameTutorialRequest Create(int ingame_id)
	{
		return new GameNotifyIngameTutorialRequest(ingame_id);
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
		string			stURL = stBaseURL + "game/NotifyIngameTutorial.do";
		WWWForm			form  = new WWWForm();
		form.AddField("ingame_id", ingame_id.ToString());

		ServerWebRequest	request;
		request = new ServerWebRequest(stURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameNotifyIngameTutorial", funcs);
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameNotifyIngameTutorialResponse();
	}
}

public class GameNotifyIngameTutorialResponse : ServerWebResponse
{
	public GameNotifyIngameTutorialResponse()
	{
		__type = "GameNotifyIngameTutorial";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator	en;
		en = ServerResponseParseHelper.ParseClass_GameNotifyIngameTutorialResponse(dictionary, this);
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
