/*
 * Builds a request that asks the server to answer with a chosen res code, and the reply that reads
 * it back: Create stores res_code, RequestFactory_Common posts it to game/GetResCode.do under
 * NetworkContext.commonURL, and GameGetResCodeResponse parses only the common fields that every
 * ServerWebResponse has, in one step.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Asks the server to answer with the given res code, so that the client's handling of it (e.g. -3, a time-out) can be tried.
/// </summary>
public class GameGetResCodeRequest : ServerWebRequestFunctions
{
	public int res_code;

	private GameGetResCodeRequest(int res_code)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.res_code = res_code;
	}

	public static GameGetResCodeRequest Create(int res_code)
	{
		return new GameGetResCodeRequest(res_code);
	}

	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		string stURL = stBaseURL + "game/GetResCode.do";
		WWWForm form = new WWWForm();
		// The code goes as decimal text, so -3 posts "-3".
		form.AddField("res_code", this.res_code.ToString());

		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetResCode",
				funcs);
		// sessionExist true and ServerType SIM, as in the other requests here.
		rqSys.sessionExist = true;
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
		return new GameGetResCodeResponse();
	}
}

/// <summary>
/// Reply of GameGetResCode: the common fields, res_code being the one asked for.
/// </summary>
public class GameGetResCodeResponse : ServerWebResponse
{

	public GameGetResCodeResponse()
	{
		__type = "GameGetResCode";
	}

	/// <summary>
	/// Unlike the other replies, parsing runs at once on the first MoveNext; an exception is caught
	/// and stored by SetException, and yield break then ends the enumeration without yielding a
	/// value.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		StringBuilder sb = new StringBuilder();
		try
		{
			// ParseClass_ServerWebResponse is called directly, not stepped, so the whole parse
			// finishes inside this try.
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
		}
		catch (System.Exception ex)
		{
			SetException(ex);
		}
		yield break;
	}
}
