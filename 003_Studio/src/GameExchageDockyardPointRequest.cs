/*
 * Builds the session-bound POST to game/ExchageDockyardPoint.do with the drawing id and the count
 * as form fields. The private constructor wires the factories, Create then fills the two ints, and
 * the reply is parsed by GameExchageDockyardPointResponse.
 */
using UnityEngine;

/// <summary>
/// POST game/ExchageDockyardPoint.do: trades num ship drawings of that id for dockyard points.
/// </summary>
public class GameExchageDockyardPointRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Both values are set only by Create and are read when the form is built.
	/// </summary>
	private int drawing_id;
	private int num;

	private GameExchageDockyardPointRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameExchageDockyardPointRequest Create(int drawing_id, int num)
	{
		var request = new GameExchageDockyardPointRequest();
		request.drawing_id = drawing_id;
		request.num = num;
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
		string stURL = stBaseURL + "game/ExchageDockyardPoint.do";
		WWWForm form = new WWWForm();
		form.AddField("drawing_id", drawing_id.ToString());
		// Values go as decimal text, so drawing_id 7 and num 3 send "7" and "3"; no range check is
		// made here.
		form.AddField("num", num.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameExchageDockyardPoint",
				funcs);
		// A session is required and the server type is SIM.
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
		// NetworkContext.commonURL is read at build time, so a base URL set after Create is still
		// the one used.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameExchageDockyardPointResponse();
	}
}
