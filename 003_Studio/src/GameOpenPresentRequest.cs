/*
 * Builds the call to game/OpenPresent.do from an array of present ids. Create reaches the private
 * constructor, which stores the ids and binds RequestFactory and ResponseFactory into the base
 * delegates. RequestFactory passes commonURL unchanged to RequestFactory_Common, which adds the
 * ids to the form and returns a request with sessionExist set and the SIM server type.
 */
using System;
using UnityEngine;

public class GameOpenPresentRequest : ServerWebRequestFunctions
{
	public Int64[] user_present_id;
	

	private GameOpenPresentRequest (Int64[] user_present_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.user_present_id = user_present_id;
	}

	public static GameOpenPresentRequest Create ( Int64[] user_present_id)
	{
		return new GameOpenPresentRequest ( user_present_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/OpenPresent.do";
		WWWForm www = new WWWForm();
		// A null or empty array adds no field, so the form goes out empty. Each id becomes its own
		// repeated user_present_id field, so {3, 3} adds "3" twice and does not drop the
		// duplicate.
		if (user_present_id != null && user_present_id.Length > 0) {
			foreach( var v in user_present_id) {
				www.AddField("user_present_id", v.ToString());
			}
		}
		ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameOpenPresent", funcs);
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
		return new GameOpenPresentResponse();
	}
}
