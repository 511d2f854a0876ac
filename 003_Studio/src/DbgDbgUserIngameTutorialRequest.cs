/*
 * Builds the debug call that posts a clearall value to the dbg/DbgUserIngameTutorial.do endpoint
 * and supplies its matching response type. Create stores the argument and registers RequestFactory
 * and ResponseFactory as the base class delegates. RequestFactory adds the common base URL, and
 * RequestFactory_Common assembles the form and the request object. The response side only runs the
 * parse helper, and stops at the first exception it throws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DbgDbgUserIngameTutorialRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Sent as its decimal text, so 1 becomes the form value "1"; no range check is made on it
	/// here.
	/// </summary>
	public	int	    clearall;

	private DbgDbgUserIngameTutorialRequest(int clearall)
	{
  		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.clearall = clearall;
	}

	public static DbgDbgUserIngameTutorialRequest Create(int clearall)
	{
		return new DbgDbgUserIngameTutorialRequest(clearall);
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
		string			stURL = stBaseURL + "dbg/DbgUserIngameTutorial.do";
		WWWForm			form  = new WWWForm();
		form.AddField("clearall", clearall.ToString());

		ServerWebRequest	request;
		request = new ServerWebRequest(stURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "DbgDbgUserIngameTutorial", funcs);
		// Marks the call as bound to the current session and routes it to the SIM server type; the
		// other tutorial and mission requests here set the same pair.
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
		return new DbgDbgUserIngameTutorialResponse();
	}
}

public class DbgDbgUserIngameTutorialResponse : ServerWebResponse
{
	public DbgDbgUserIngameTutorialResponse()
	{
		__type = "DbgDbgUserIngameTutorial";
	}
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator	en;
		en = ServerResponseParseHelper.ParseClass_DbgDbgUserIngameTutorialResponse(dictionary, this);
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
