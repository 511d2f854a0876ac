/// <summary>
/// Base of every request class: the two factories that the access manager calls to build the web
/// request and the empty response that the reply is parsed into.
/// </summary>
public class ServerWebRequestFunctions
{
	public delegate ServerWebRequest ServerWebRequestFactoryDelegate(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs);
	public delegate ServerWebResponse ServerResponseFactoryDelegate();

	public ServerWebRequestFactoryDelegate ReqFactoryDelegate;
	public ServerResponseFactoryDelegate RespFactoryDelegate;
}
