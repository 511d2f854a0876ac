/*
 * Builds the POST to game/ReleaseUserCrew.do for a batch of crew ids. Create stores the array.
 * RequestFactory forwards to RequestFactory_Common with NetworkContext.commonURL, which packs the
 * ids into one form field and wraps it in a ServerWebRequest. ResponseFactory makes the empty
 * GameReleaseUserCrewResponse for the reply.
 */
using UnityEngine;

/// <summary>
/// POST game/ReleaseUserCrew.do: lets the player's crew go (joined by "_"), paying their release cost.
/// </summary>
public class GameReleaseUserCrewRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Only the array reference is stored, so changes the caller makes to its elements before
	/// RequestFactory runs show up in the form.
	/// </summary>
	private long[] user_crew_ids;

	private GameReleaseUserCrewRequest()
	{
		// Both factories go into base-class delegates; ResponseFactory is static.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameReleaseUserCrewRequest Create(long[] user_crew_ids)
	{
		var request = new GameReleaseUserCrewRequest();
		request.user_crew_ids = user_crew_ids;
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
		// No separator is put between stBaseURL and the path.
		string stURL = stBaseURL + "game/ReleaseUserCrew.do";
		WWWForm form = new WWWForm();
		// All ids travel in one field: {10, 20, 30} is sent as "10_20_30", in array order.
		form.AddField("user_crew_ids", string.Join("_", user_crew_ids));
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameReleaseUserCrew",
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
		return new GameReleaseUserCrewResponse();
	}
}
