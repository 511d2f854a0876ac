/*
 * Asks the server for one guild's activity log. The guild id given to Create is kept until
 * RequestFactory_Common posts it as guild_id under the player's session. The response factory then
 * hands back a GameGuildGetActiveLogResponse to parse the reply into.
 */
using UnityEngine;

/// <summary>
/// Asks for the guild's recent events (logs).
/// </summary>
public class GameGuildGetActiveLogRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Any int is accepted and sent as its decimal text. This class does no range check on it.
	/// </summary>
	public int guild_id;

	private GameGuildGetActiveLogRequest(
		int guild_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_id = guild_id;
	}
	public static GameGuildGetActiveLogRequest Create(
		int guild_id)
	{
		return new GameGuildGetActiveLogRequest(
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
		// The base URL must end with a separator, because the path is appended directly.
		string url = stBaseURL + "game/GuildGetActiveLog.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("guild_id", guild_id.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildGetActiveLog", funcs);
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
		// The base comes from NetworkContext.commonURL when this runs, not when Create runs.
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		// A typed response is returned here, so the log entries the helper parses land on it
		// rather than on a bare ServerWebResponse.
		return new GameGuildGetActiveLogResponse ();
	}
}
