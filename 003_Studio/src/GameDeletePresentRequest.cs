/*
 * Builds the server request for game/DeletePresent.do from an array of present ids. Create is the
 * only way in from outside; the private constructor stores the ids and binds RequestFactory and
 * the static ResponseFactory into the base class delegates. When the request delegate runs,
 * RequestFactory passes NetworkContext.commonURL unchanged to RequestFactory_Common.
 * RequestFactory_Common builds the form and returns a ServerWebRequest with sessionExist set and
 * the SIM server type.
 */
using System;
using UnityEngine;

public class GameDeletePresentRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Public and read only when the request is built, not at Create, so a change made before the
	/// delegate runs is what gets sent.
	/// </summary>
	public Int64[] user_present_id;
	

	private GameDeletePresentRequest (Int64[] user_present_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.user_present_id = user_present_id;
	}

	public static GameDeletePresentRequest Create ( Int64[] user_present_id)
	{
		return new GameDeletePresentRequest ( user_present_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/DeletePresent.do";
		WWWForm www = new WWWForm();
		// A null or empty array adds no field, so an empty form is sent. Each id is added as a
		// repeated user_present_id field, so {5, 9} sends "5" and "9" under the same name.
		if (user_present_id != null && user_present_id.Length > 0) {
			foreach( var v in user_present_id) {
				www.AddField("user_present_id", v.ToString());
			}
		}
		ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameDeletePresent", funcs);
		to.sessionExist = true;
		to.ServerType = SERVER_TYPE.SIM;
		return to;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameDeletePresentResponse();
	}
}
