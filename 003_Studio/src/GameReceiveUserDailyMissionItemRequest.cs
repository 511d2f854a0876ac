/*
 * Builds the POST to game/ReceiveUserDailyMissionItem.do for one mission. Create stores mission_id
 * and campaign_id. RequestFactory forwards to RequestFactory_Common with NetworkContext.commonURL,
 * which writes both ids into a form and wraps it in a ServerWebRequest. ResponseFactory makes the
 * empty GameReceiveUserDailyMissionItemResponse the reply is parsed into.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Receives the reward of the completed daily mission given by mission_id; campaign_id is the reward rate campaign in force (0 for none).
/// </summary>
public class GameReceiveUserDailyMissionItemRequest : ServerWebRequestFunctions
{
	// exist params
	public int mission_id;
	/// <summary>
	/// Public like mission_id, and both are read only when the form is built, so changes after
	/// Create still reach it.
	/// </summary>
	public int campaign_id;

	private GameReceiveUserDailyMissionItemRequest(int mission_id, int campaign_id)
	: base()
	{
		// The base class keeps these two delegates; ResponseFactory is static and needs no
		// instance.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.mission_id = mission_id;
		this.campaign_id = campaign_id;
	}

	// GameReceiveUserDailyMissionItem generator
	public static GameReceiveUserDailyMissionItemRequest Create(int mission_id, int campaign_id)
	{
		return new GameReceiveUserDailyMissionItemRequest(mission_id, campaign_id);
	}
	
	// Common for both chat, game, and elements
	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		// The path is appended straight onto stBaseURL with no separator.
		string stURL = stBaseURL + "game/ReceiveUserDailyMissionItem.do";
		WWWForm form = new WWWForm();
		
		form.AddField( "mission_id", mission_id.ToString() );
		// Both fields are always sent as decimal text: mission_id 5 with campaign_id 0 gives "5"
		// and "0".
		form.AddField( "campaign_id", campaign_id.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameReceiveUserDailyMissionItem",
				funcs);
		// sessionExist and ServerType SIM are set here as on every request in these files.
		rqSys.sessionExist = true;
		rqSys.ServerType  = SERVER_TYPE.SIM;
		return rqSys;
	}

	public ServerWebRequest RequestFactory(
			ServerResponseDelegate rspDelegate,
			ServerResponseDelegate rspErrDelegate,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
			ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
			ServerWebRequestFunctions funcs)
	{
		// Always passes NetworkContext.commonURL as the base.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameReceiveUserDailyMissionItemResponse();
	}
};
