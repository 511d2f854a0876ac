/*
 * Builds the POST to game/ScoutUserHero.do for one lineup slot. Create sets the private index and
 * campaign_type. RequestFactory forwards to RequestFactory_Common with NetworkContext.commonURL,
 * which writes both into a form and wraps it in a ServerWebRequest. ResponseFactory makes the
 * empty GameScoutUserHeroResponse for the reply.
 */
using UnityEngine;

/// <summary>
/// POST game/ScoutUserHero.do: buys the hero at index of the scout lineup; campaign_type is the
/// scout campaign (0: none).
/// </summary>
public class GameScoutUserHeroRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Sent as given; no check against the lineup's size is made here.
	/// </summary>
	private int index;
	private int campaign_type;

	private GameScoutUserHeroRequest()
	{
		// Stores both factories in base-class delegates; the response one is static.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameScoutUserHeroRequest Create(int index, int campaign_type)
	{
		var request = new GameScoutUserHeroRequest();
		request.index = index;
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
		// No separator is put between stBaseURL and the path.
		string stURL = stBaseURL + "game/ScoutUserHero.do";
		WWWForm form = new WWWForm();
		form.AddField("index", index.ToString());
		// Both are always sent as decimal text: index 1 with campaign_type 3 gives "1" and "3".
		form.AddField("campaign_type", campaign_type.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameScoutUserHero",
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
		return new GameScoutUserHeroResponse();
	}
}
