using UnityEngine;

/// <summary>
/// One call to a server: its URL and form, the delegates told of its end, and the response that its
/// reply is parsed into.
/// </summary>
public class ServerWebRequest
{
	public string url;
	public WWWForm form;
	public ServerResponseDelegate rspDelegate;
	public ServerResponseDelegate rspErrDelegate;
	public ServerWebAccessManager.ErrorMessageHandler errmsgHandler;
	public ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal;
	public string name;
	public ServerWebRequestFunctions funcs;

	/// <summary>True when the call needs the session that the login opened.</summary>
	public bool sessionExist = true;
	public SERVER_TYPE ServerType = SERVER_TYPE.SIM;

	public ServerWebResponse response;
	public int retryCount;
	public bool isAborted;

	public ServerWebRequest(
		string url,
		WWWForm form,
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		string name,
		ServerWebRequestFunctions funcs)
	{
		this.url = url;
		this.form = form;
		this.rspDelegate = rspDelegate;
		this.rspErrDelegate = rspErrDelegate;
		this.errmsgHandler = errmsgHandler;
		this.errmsgHandlerFatal = errmsgHandlerFatal;
		this.name = name;
		this.funcs = funcs;
	}
}
