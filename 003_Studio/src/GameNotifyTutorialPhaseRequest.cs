/*
 * Sends the current tutorial phase to game/NotifyTutorialPhase.do. Create stores the phase, and
 * the registered RequestFactory later builds a session-bound SIM request from commonURL and a
 * one-field form. The paired response type declares no data and steps through the parse helper, so
 * a failure there is held on the response and not thrown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameNotifyTutorialPhaseRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Sent as the form field "phase"; no check is made on its value.
	/// </summary>
	public	int	    phase;

	private GameNotifyTutorialPhaseRequest(int phase)
	{
  		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.phase = phase;
	}

	public static GameNotifyTutorialPhaseRequest Create(int phase)
	{
		return new GameNotifyTutorialPhaseRequest(phase);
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
		string			stURL = stBaseURL + "game/NotifyTutorialPhase.do";
		WWWForm			form  = new WWWForm();
		form.AddField("phase", phase.ToString());

		ServerWebRequest	request;
		// The name passed here matches the __type set in GameNotifyTutorialPhaseResponse, which
		// ties the request to its response type.
		request = new ServerWebRequest(stURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameNotifyTutorialPhase", funcs);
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
		return new GameNotifyTutorialPhaseResponse();
	}
}

public class GameNotifyTutorialPhaseResponse : ServerWebResponse
{
	public GameNotifyTutorialPhaseResponse()
	{
		__type = "GameNotifyTutorialPhase";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator	en;
		en = ServerResponseParseHelper.ParseClass_GameNotifyTutorialPhaseResponse(dictionary, this);
		while (true)
		{
			try {
				if (! en.MoveNext())	break;
			} catch (System.Exception	ex) {
				SetException(ex);
				break;
			}
			// Yields the helper enumerator itself, not its Current value, once for each successful
			// step.
			yield return en;
		}
	}
}
