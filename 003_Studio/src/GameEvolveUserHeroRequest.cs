/*
 * Builds the session-bound POST to game/EvolveUserHero.do with the two hero ids as form fields.
 * Create sets the private ids after the private constructor has wired both delegates, so the ids
 * can only be given through Create.
 */
using UnityEngine;

/// <summary>
/// POST game/EvolveUserHero.do (ours: the compose scene's evolve page, ComposeEvolve, sends it):
/// the base hero evolved with the material hero, which is gone.
/// </summary>
public class GameEvolveUserHeroRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// These ids are private and set only by Create, so a built request's ids cannot change
	/// afterwards.
	/// </summary>
	private long user_hero_id;
	private long material_user_hero_id;

	private GameEvolveUserHeroRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameEvolveUserHeroRequest Create(long user_hero_id, long material_user_hero_id)
	{
		var request = new GameEvolveUserHeroRequest();
		request.user_hero_id = user_hero_id;
		request.material_user_hero_id = material_user_hero_id;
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
		// stBaseURL comes first, and the path is appended with no separator.
		string stURL = stBaseURL + "game/EvolveUserHero.do";
		WWWForm form = new WWWForm();
		// The base hero is sent first, then the material hero; each long becomes decimal text, so
		// 12 sends "12".
		form.AddField("user_hero_id", user_hero_id.ToString());
		form.AddField("material_user_hero_id", material_user_hero_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameEvolveUserHero",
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
		// The common URL is read each time a request is built, not when Create runs.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameEvolveUserHeroResponse();
	}
}
