/*
 * Builds the POST to game/ScoutUseWantedPoster.do. Create sets the private item_id. RequestFactory
 * forwards to RequestFactory_Common with NetworkContext.commonURL, which writes it into a form and
 * wraps it in a ServerWebRequest. ResponseFactory makes the empty GameScoutUseWantedPosterResponse
 * that receives the hero and the used item.
 */
using UnityEngine;

/// <summary>
/// POST game/ScoutUseWantedPoster.do: trades a hero's wanted posters (item_id: the hero's id) for
/// the hero.
/// </summary>
public class GameScoutUseWantedPosterRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Private and set only by Create, so it cannot change before the form is built.
	/// </summary>
	private int item_id;

	private GameScoutUseWantedPosterRequest()
	{
		// Stores both factories in base-class delegates; the response one is static.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameScoutUseWantedPosterRequest Create(int item_id)
	{
		var request = new GameScoutUseWantedPosterRequest();
		request.item_id = item_id;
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
		// stBaseURL and the path meet with no separator.
		string stURL = stBaseURL + "game/ScoutUseWantedPoster.do";
		WWWForm form = new WWWForm();
		// Sent as decimal text: item_id 301 becomes "301".
		form.AddField("item_id", item_id.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameScoutUseWantedPoster",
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
		// Fixes the base URL to NetworkContext.commonURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameScoutUseWantedPosterResponse();
	}
}
