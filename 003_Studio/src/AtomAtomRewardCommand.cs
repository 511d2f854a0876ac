/*
 * Sends a reward claim to atom/AtomReward.do and reads the reply. Create makes the request object,
 * whose constructor points the inherited factory delegates at RequestFactory and ResponseFactory.
 * RequestFactory picks the common base URL, and RequestFactory_Common puts url_scheme, platform_id
 * and option into a form for a session-flagged SIM request. The reply carries only the common
 * fields, which ParseResponse reads in a single pass.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Claims the reward of a launch link (AtomManagerJack.AtomReward): url_scheme, the link the app was
/// opened with; platform_id, the device's platform; option, which the caller leaves empty. The reply's
/// res_code tells whether the link is done with.
/// </summary>
public class AtomAtomRewardRequest : ServerWebRequestFunctions
{
	public string url_scheme;
	public int platform_id;
	public string option;

	private AtomAtomRewardRequest(string url_scheme, int platform_id, string option)
	{
		// Setting both delegates here ties request building and reply creation to this class
		// before any field is stored.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.url_scheme = url_scheme;
		this.platform_id = platform_id;
		this.option = option;
	}

	public static AtomAtomRewardRequest Create(string url_scheme, int platform_id, string option)
	{
		return new AtomAtomRewardRequest(url_scheme, platform_id, option);
	}

	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		string stURL = stBaseURL + "atom/AtomReward.do";
		WWWForm form = new WWWForm();
		form.AddField("url_scheme", this.url_scheme);
		form.AddField("platform_id", this.platform_id.ToString());
		// All three fields are added in every request: url_scheme and option go as given, and
		// platform_id goes as its decimal text.
		form.AddField("option", this.option);

		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"AtomAtomReward",
				funcs);
		// This request uses the same session flag and SIM routing as the other game-side requests
		// here; the chat requests use CHAT with chatURL instead.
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
		return new AtomAtomRewardResponse();
	}
}

/// <summary>
/// Reply of AtomAtomReward: its res_code only.
/// </summary>
public class AtomAtomRewardResponse : ServerWebResponse
{
	public AtomAtomRewardResponse()
	{
		__type = "AtomAtomReward";
	}

	/// <summary>
	/// Nothing is parsed until the first MoveNext. A failure in the common parse is kept through
	/// SetException rather than thrown to the caller.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		StringBuilder sb = new StringBuilder();
		try
		{
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
		}
		catch (System.Exception ex)
		{
			SetException(ex);
		}
		yield break;
	}
}
