/*
 * Builds the POST to game/ResetUserScoutLineup.do. Create sets the private campaign_type.
 * RequestFactory forwards to RequestFactory_Common with NetworkContext.commonURL, which writes it
 * into a form and wraps it in a ServerWebRequest. ResponseFactory makes the empty
 * GameResetUserScoutLineupResponse that receives the new lineup.
 */
using UnityEngine;

/// <summary>
/// POST game/ResetUserScoutLineup.do: draws a new scout lineup for CP; campaign_type is the reset
/// discount campaign (0: none).
/// </summary>
public class GameResetUserScoutLineupRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Private and set only by Create, so the value sent is the one passed there.
	/// </summary>
	private int campaign_type;

	private GameResetUserScoutLineupRequest()
	{
		// Both factories are stored in base-class delegates; ResponseFactory is static.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameResetUserScoutLineupRequest Create(int campaign_type)
	{
		var request = new GameResetUserScoutLineupRequest();
		request.campaign_type = campaign_type;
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
		// No separator is added between stBaseURL and the path.
		string stURL = stBaseURL + "game/ResetUserScoutLineup.do";
		WWWForm form = new WWWForm();
		// Always sent, as decimal text: campaign_type 0 gives "0".
		form.AddField("campaign_type", campaign_type.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameResetUserScoutLineup",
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
		// Always uses NetworkContext.commonURL as the base.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameResetUserScoutLineupResponse();
	}
}
