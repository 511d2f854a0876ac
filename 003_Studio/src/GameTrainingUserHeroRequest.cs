/*
 * Builds the POST for game/TrainingUserHero.do from a base user hero id and an array of material
 * user hero ids. The private constructor wires RequestFactory and ResponseFactory, and Create then
 * stores the ids. RequestFactory gives RequestFactory_Common the base NetworkContext.commonURL;
 * that method writes both fields and returns a request with sessionExist and the SIM server type
 * set. ResponseFactory returns a new GameTrainingUserHeroResponse.
 */
using UnityEngine;

/// <summary>
/// POST game/TrainingUserHero.do (ours: the compose scene's training page, ComposeTraining, sends it):
/// the base hero trained with the material heroes (their user hero ids joined by "_"), which are gone.
/// </summary>
public class GameTrainingUserHeroRequest : ServerWebRequestFunctions
{
	private long user_hero_id;
	/// <summary>
	/// Holds the caller's array itself, so changes made to it before the factory runs are sent.
	/// </summary>
	private long[] material_user_hero_ids;

	private GameTrainingUserHeroRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameTrainingUserHeroRequest Create(long user_hero_id, long[] material_user_hero_ids)
	{
		var request = new GameTrainingUserHeroRequest();
		request.user_hero_id = user_hero_id;
		request.material_user_hero_ids = material_user_hero_ids;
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
		string stURL = stBaseURL + "game/TrainingUserHero.do";
		WWWForm form = new WWWForm();
		form.AddField("user_hero_id", user_hero_id.ToString());
		// Ids are joined with underscores in order, so {101, 102} becomes "101_102". The array
		// must be non-null when this runs.
		form.AddField("material_user_hero_ids", string.Join("_", material_user_hero_ids));
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameTrainingUserHero",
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
		// On this path the base URL is always commonURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameTrainingUserHeroResponse();
	}
}
