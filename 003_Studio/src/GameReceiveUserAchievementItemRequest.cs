/*
 * Builds the POST to game/ReceiveUserAchievementItem.do for one achievement. Create stores
 * achievement_id. RequestFactory hands off to RequestFactory_Common with NetworkContext.commonURL,
 * which puts the id in a form and wraps it in a ServerWebRequest. ResponseFactory makes the empty
 * GameReceiveUserAchievementItemResponse for the reply.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Receives the reward of the achievement achievement_id, which the player has achieved.
/// </summary>
public class GameReceiveUserAchievementItemRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Public and read only when the form is built, so it can still be changed between Create and
	/// RequestFactory.
	/// </summary>
	public int achievement_id;

	private GameReceiveUserAchievementItemRequest(int achievement_id)
	{
		// Both factories go into base-class delegate fields; ResponseFactory is static, so it
		// works without this instance.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.achievement_id = achievement_id;
	}

	public static GameReceiveUserAchievementItemRequest Create(int achievement_id)
	{
		return new GameReceiveUserAchievementItemRequest(achievement_id);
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
		string stURL = stBaseURL + "game/ReceiveUserAchievementItem.do";
		WWWForm form = new WWWForm();
		// Sent as decimal text: achievement_id 42 becomes "42".
		form.AddField("achievement_id", this.achievement_id.ToString());

		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameReceiveUserAchievementItem",
				funcs);
		rqSys.sessionExist = true;
		rqSys.ServerType = SERVER_TYPE.SIM;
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
		return new GameReceiveUserAchievementItemResponse();
	}
}
