/*
 * Builds the POST for game/SetUserCrew.do from a user hero id and an ordered array of user crew
 * ids. Create stores both after the private constructor has wired the factory delegates.
 * RequestFactory passes NetworkContext.commonURL into RequestFactory_Common, which writes the form
 * and returns a request with sessionExist and the SIM server type set. ResponseFactory returns the
 * fieldless GameSetUserCrewResponse.
 */
using UnityEngine;

/// <summary>
/// POST game/SetUserCrew.do: sets the crew on board the player's hero: the user crew ids in slot order (joined by "_"; none for an empty crew).
/// </summary>
public class GameSetUserCrewRequest : ServerWebRequestFunctions
{
	private long user_hero_id;
	/// <summary>
	/// The caller's array is stored as given, not copied, so later edits to it change what is sent.
	/// </summary>
	private long[] user_crew_ids;

	private GameSetUserCrewRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameSetUserCrewRequest Create(long user_hero_id, long[] user_crew_ids)
	{
		var request = new GameSetUserCrewRequest();
		request.user_hero_id = user_hero_id;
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
		string stURL = stBaseURL + "game/SetUserCrew.do";
		WWWForm form = new WWWForm();
		form.AddField("user_hero_id", user_hero_id.ToString());
		// Ids are joined by underscores in array order, so {12, 40, 7} gives "12_40_7". The array
		// must be non-null when this runs.
		form.AddField("user_crew_ids", string.Join("_", user_crew_ids));
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameSetUserCrew",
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameSetUserCrewResponse();
	}
}
