/*
 * Builds the call that sends a present to one member, named by user_id alone. Create hands the id
 * to the constructor, which binds the two factories as delegates. RequestFactory supplies
 * NetworkContext.commonURL and RequestFactory_Common writes the single field. ResponseFactory
 * gives a plain ServerWebResponse, so no extra reply fields are read.
 */
using UnityEngine;

/// <summary>
/// Sends the day's present to a guild member.
/// </summary>
public class GameGuildSendPresentRequest : ServerWebRequestFunctions
{
	public int user_id;

	private GameGuildSendPresentRequest(
		int user_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.user_id = user_id;
	}
	public static GameGuildSendPresentRequest Create(
		int user_id)
	{
		return new GameGuildSendPresentRequest(
			user_id);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GuildSendPresent.do";
		WWWForm wwwForm = new WWWForm();
		// Only the receiver is sent; unlike the other guild calls here, the form carries no guild
		// id.
		wwwForm.AddField("user_id", user_id.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildSendPresent", funcs);
		// sessionExist and ServerType are set on every guild request in the same way.
		result.sessionExist = true;
		result.ServerType = SERVER_TYPE.SIM;
		return result;
	}
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		return new ServerWebResponse ();
	}
}
