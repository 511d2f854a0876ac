/*
 * Builds the call to game/PreDownloadBonus.do with one integer id. Create stores preId through the
 * private constructor, which also binds RequestFactory and ResponseFactory into the base
 * delegates. RequestFactory upgrades commonURL to https, and RequestFactory_Common adds preId to
 * the form and returns a request with sessionExist set and the SIM server type.
 */
using System;
using UnityEngine;

public class GamePreDownloadBonusRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Read when the request is built, not at Create, so the latest value of this public field is
	/// the one sent.
	/// </summary>
	public Int32 preId;
	

	private GamePreDownloadBonusRequest ( Int32 preId)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.preId = preId;
	}

	public static GamePreDownloadBonusRequest Create ( Int32 preId)
	{
		return new GamePreDownloadBonusRequest ( preId);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/PreDownloadBonus.do";
		WWWForm www = new WWWForm();
		// Sent as decimal text with no range check, so a negative id such as -1 is sent as "-1".
		www.AddField( "preId", preId.ToString());
		ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GamePreDownloadBonus", funcs);
		to.sessionExist = true;
		to.ServerType = SERVER_TYPE.SIM;
		return to;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace( "http:", "https:"));
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GamePreDownloadBonusResponse();
	}
}
