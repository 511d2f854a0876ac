/*
 * Builds the hero job change call from a single hero id. The parameterless constructor binds the
 * request and response factories, and Create then sets the private id. RequestFactory supplies
 * NetworkContext.commonURL, RequestFactory_Common writes the id as decimal text, and
 * ResponseFactory returns a GameJobChangeUserHeroResponse to read the reply. Only the hero id is
 * sent, so which items are paid is not chosen on this side.
 */
using UnityEngine;

/// <summary>
/// POST game/JobChangeUserHero.do (ours: the compose scene's job change page, ComposeJobChange, sends
/// it): the hero raised to its next job level, paying the level's items.
/// </summary>
public class GameJobChangeUserHeroRequest : ServerWebRequestFunctions
{
	private long user_hero_id;

	private GameJobChangeUserHeroRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameJobChangeUserHeroRequest Create(long user_hero_id)
	{
		var request = new GameJobChangeUserHeroRequest();
		request.user_hero_id = user_hero_id;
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
		string stURL = stBaseURL + "game/JobChangeUserHero.do";
		WWWForm form = new WWWForm();
		// The long id is written in full; for example, 1234567890123 becomes "1234567890123".
		form.AddField("user_hero_id", user_hero_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameJobChangeUserHero",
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
		return new GameJobChangeUserHeroResponse();
	}
}
