/*
 * Builds the POST for iap/UserAgeChangeExec.do with year and month. The private constructor wires
 * the factory delegates and Create fills both ints. RequestFactory hands NetworkContext.commonURL
 * to RequestFactory_Common, which builds the URL and the two-field form and returns a request with
 * sessionExist and the SIM server type set. ResponseFactory returns the
 * IapUserAgeChangeExecResponse that receives limit.
 */
using UnityEngine;

/// <summary>
/// POST iap/UserAgeChangeExec.do: registers the player's birth year and month, which the store's
/// under-age limit is taken from.
/// </summary>
public class IapUserAgeChangeExecRequest : ServerWebRequestFunctions
{
	private int year;
	private int month;

	private IapUserAgeChangeExecRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	/// <summary>
	/// The values are stored unchecked and go out as decimal text, so month 4 is sent as "4".
	/// </summary>
	public static IapUserAgeChangeExecRequest Create(int year, int month)
	{
		var request = new IapUserAgeChangeExecRequest();
		request.year = year;
		request.month = month;
		return request;
	}

	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		string stURL = stBaseURL + "iap/UserAgeChangeExec.do";
		WWWForm form = new WWWForm();
		form.AddField("year", year.ToString());
		form.AddField("month", month.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"IapUserAgeChangeExec",
				funcs);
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
		// The base is commonURL; the iap/ prefix comes from RequestFactory_Common, not from the
		// base.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new IapUserAgeChangeExecResponse();
	}
}
