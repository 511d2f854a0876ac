/*
 * Fetches the join requests waiting on one guild. The id given to Create is stored and sent as
 * guild_id when RequestFactory_Common builds the session-bound post. The reply is parsed into
 * GameGuildGetJoinRequestListResponse.
 */
using UnityEngine;

/// <summary>
/// Asks for the join requests that wait for the player's guild (the applicants' member rows).
/// </summary>
public class GameGuildGetJoinRequestListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// This public field is read only when the form is built, so a change after Create alters which
	/// guild is asked about.
	/// </summary>
	public int guild_id;

	private GameGuildGetJoinRequestListRequest(
		int guild_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_id = guild_id;
	}
	public static GameGuildGetJoinRequestListRequest Create(
		int guild_id)
	{
		return new GameGuildGetJoinRequestListRequest(
			guild_id);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// The path is joined to the base with no separator, so the base must end with one.
		string url = stBaseURL + "game/GuildGetJoinRequestList.do";
		WWWForm wwwForm = new WWWForm();
		// guild_id is the only field, sent as decimal text.
		wwwForm.AddField("guild_id", guild_id.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildGetJoinRequestList", funcs);
		// The player's session is needed, and the call goes to SERVER_TYPE.SIM.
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
		// NetworkContext.commonURL is read when this factory runs.
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		// A typed response is returned, so the applicant rows that the helper parses have a place
		// to land.
		return new GameGuildGetJoinRequestListResponse ();
	}
}
