/*
 * Builds the debug request dbg/DbgFriend.do with its one type field. Create makes the object, and
 * the constructor points the inherited delegates at RequestFactory and ResponseFactory.
 * RequestFactory supplies NetworkContext.commonURL, and RequestFactory_Common posts type as a
 * session-flagged SIM request whose reply is a DbgDbgFriendResponse.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Debug endpoint under dbg/ that gives the player a friend of the given kind ("received": a friend request received).
/// </summary>
public class DbgDbgFriendRequest : ServerWebRequestFunctions
{
	public string type;

	private DbgDbgFriendRequest(string type)
	{
		// Both delegates are hooked here, so callers of them build this request and get a
		// DbgDbgFriendResponse.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.type = type;
	}

	public static DbgDbgFriendRequest Create(string type)
	{
		return new DbgDbgFriendRequest(type);
	}

	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		string stURL = stBaseURL + "dbg/DbgFriend.do";
		WWWForm form = new WWWForm();
		// type goes as given, and the form has no other field.
		form.AddField("type", this.type);

		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"DbgDbgFriend",
				funcs);
		rqSys.sessionExist = true;
		// Debug calls use the same SIM routing and common base URL as the game requests.
		rqSys.ServerType = SERVER_TYPE.SIM;
		return rqSys;
	}

	public ServerWebRequest RequestFactory(
			ServerResponseDelegate rspDelegate,
			ServerResponseDelegate rspErrDelegate,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
			ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new DbgDbgFriendResponse();
	}
}
