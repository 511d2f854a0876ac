/*
 * Sends the invite request to atom/AtomInvite.do and reads its reply. Create builds the request
 * object, whose constructor points the inherited factory delegates at RequestFactory and
 * ResponseFactory. RequestFactory adds the common base URL, and RequestFactory_Common packs
 * url_key and platform_id into a form for a session-flagged SIM request. ResponseFactory supplies
 * the reply object, whose ParseResponse fills the common fields and then invite_url from the
 * parsed dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Asks for the player's invite page: url_key names the invite campaign, platform_id the device's platform.
/// </summary>
public class AtomAtomInviteRequest : ServerWebRequestFunctions
{
	public string url_key;
	public int platform_id;

	private AtomAtomInviteRequest(string url_key, int platform_id)
	{
		// Both inherited delegates are wired here, so any code that calls them builds this request
		// and gets an AtomAtomInviteResponse for its reply.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.url_key = url_key;
		this.platform_id = platform_id;
	}

	public static AtomAtomInviteRequest Create(string url_key, int platform_id)
	{
		return new AtomAtomInviteRequest(url_key, platform_id);
	}

	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		// No separator is added between the parts, so stBaseURL has to end where the relative path
		// can follow.
		string stURL = stBaseURL + "atom/AtomInvite.do";
		WWWForm form = new WWWForm();
		form.AddField("url_key", this.url_key);
		// The form carries text only, so platform_id goes as its decimal string; for example, 2 is
		// sent as the text 2.
		form.AddField("platform_id", this.platform_id.ToString());

		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"AtomAtomInvite",
				funcs);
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
		return new AtomAtomInviteResponse();
	}
}

/// <summary>
/// Reply of AtomAtomInvite: invite_url, the player's invite page.
/// </summary>
public class AtomAtomInviteResponse : ServerWebResponse
{
	public string invite_url;

	public AtomAtomInviteResponse()
	{
		__type = "AtomAtomInvite";
	}

	/// <summary>
	/// The body runs only on the first MoveNext, parses everything in one step and ends. An
	/// exception from either helper goes to SetException, so invite_url stays null if the common
	/// part fails first.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		StringBuilder sb = new StringBuilder();
		try
		{
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
		ServerResponseParseHelper.ParseString(dictionary, "invite_url", ref invite_url, ref sb);
		}
		catch (System.Exception ex)
		{
			SetException(ex);
		}
		yield break;
	}
}
