/*
 * Claims the reward for one weekly mission by posting mission_id and campaign_id to
 * game/ReceiveUserWeeklyMissionItem.do. Create captures both ids. The constructor registers the
 * factories, which the base class calls later to build the request and the response.
 * RequestFactory_Common joins commonURL and the path, adds the two fields and marks the request
 * session-bound for the SIM server. The response runs the parse helper step by step and records
 * the first exception.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameReceiveUserWeeklyMissionItemRequest : ServerWebRequestFunctions
{
	public	int	    mission_id;
	public	int	    campaign_id;

	private GameReceiveUserWeeklyMissionItemRequest(int mission_id, int campaign_id)
	{
  		// The delegates are set before the fields, but neither factory reads the fields until a
  		// request is built later.
  		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.mission_id = mission_id;
		this.campaign_id = campaign_id;
	}

	public static GameReceiveUserWeeklyMissionItemRequest Create(int mission_id, int campaign_id)
	{
		return new GameReceiveUserWeeklyMissionItemRequest(mission_id, campaign_id);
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
		string			stURL = stBaseURL + "game/ReceiveUserWeeklyMissionItem.do";
		WWWForm			form  = new WWWForm();
		// Both ids go into the same form; for mission 3 in campaign 7 the fields are "3" and "7".
		form.AddField("mission_id", mission_id.ToString());
		form.AddField("campaign_id", campaign_id.ToString());

		ServerWebRequest	request;
		request = new ServerWebRequest(stURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameReceiveUserWeeklyMissionItem", funcs);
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
		return new GameReceiveUserWeeklyMissionItemResponse();
	}
}

public class GameReceiveUserWeeklyMissionItemResponse : ServerWebResponse
{
	/// <summary>
	/// This response declares no data fields, and a parse failure still reaches the caller through
	/// SetException.
	/// </summary>
	public GameReceiveUserWeeklyMissionItemResponse()
	{
		__type = "GameReceiveUserWeeklyMissionItem";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator	en;
		en = ServerResponseParseHelper.ParseClass_GameReceiveUserWeeklyMissionItemResponse(dictionary, this);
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
