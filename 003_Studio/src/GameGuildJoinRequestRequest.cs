/*
 * Sends the player's request to join a guild. Create stores the target guild, the player's id, the
 * hero and ship shown with the request, and a comment. RequestFactory_Common posts all five as
 * fields with the same names under the player's session. The reply is parsed into the typed
 * GameGuildJoinRequestResponse, unlike the accept, cancel and reject calls, which use a bare
 * ServerWebResponse.
 */
using UnityEngine;

/// <summary>
/// Sends a join request to a guild, with the hero, ship and comment the player shows in it.
/// </summary>
public class GameGuildJoinRequestRequest : ServerWebRequestFunctions
{
	public int guild_id;
	public int user_id;
	/// <summary>
	/// The hero and ship ids are longs, while the guild and user ids are ints. Each one is sent as
	/// its decimal text.
	/// </summary>
	public long user_hero_id;
	public long user_ship_id;
	/// <summary>
	/// The comment is passed to the form unchanged, with no trimming or length check here.
	/// </summary>
	public string comment;

	private GameGuildJoinRequestRequest(
		int guild_id,
		int user_id,
		long user_hero_id,
		long user_ship_id,
		string comment)
	{
		// The factories are wired before the fields are set. Both sets of assignments run before
		// Create returns.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_id = guild_id;
		this.user_id = user_id;
		this.user_hero_id = user_hero_id;
		this.user_ship_id = user_ship_id;
		this.comment = comment;
	}
	public static GameGuildJoinRequestRequest Create(
		int guild_id,
		int user_id,
		long user_hero_id,
		long user_ship_id,
		string comment)
	{
		return new GameGuildJoinRequestRequest(
			guild_id, user_id, user_hero_id, user_ship_id, comment);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// No separator is inserted, so the base must end with one to reach
		// game/GuildJoinRequest.do.
		string url = stBaseURL + "game/GuildJoinRequest.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("guild_id", guild_id.ToString());
		wwwForm.AddField("user_id", user_id.ToString());
		wwwForm.AddField("user_hero_id", user_hero_id.ToString());
		wwwForm.AddField("user_ship_id", user_ship_id.ToString());
		// The comment goes last, after the four numeric fields.
		wwwForm.AddField("comment", comment);
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildJoinRequest", funcs);
		// The call needs the player's session and goes to SERVER_TYPE.SIM.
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
		// NetworkContext.commonURL is read when the factory runs, not when Create runs.
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameGuildJoinRequestResponse ();
	}
}
