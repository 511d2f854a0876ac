/*
 * Accepts one applicant into a guild. Create stores the guild and applicant ids, and
 * RequestFactory_Common posts them as guild_id and user_id under the player's session. Both ids
 * are read when the form is built, so changing the public fields after Create changes what is
 * sent. The reply is a plain ServerWebResponse.
 */
using UnityEngine;

/// <summary>
/// Takes an applicant into the guild (leader and sub-leaders).
/// </summary>
public class GameGuildJoinRequestAcceptRequest : ServerWebRequestFunctions
{
	public int guild_id;
	/// <summary>
	/// This is the applicant's id, not the id of the player doing the accepting.
	/// </summary>
	public int user_id;

	private GameGuildJoinRequestAcceptRequest(
		int guild_id,
		int user_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_id = guild_id;
		this.user_id = user_id;
	}
	public static GameGuildJoinRequestAcceptRequest Create(
		int guild_id,
		int user_id)
	{
		return new GameGuildJoinRequestAcceptRequest(
			guild_id, user_id);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// The path is appended straight onto the base, which must therefore end with a separator.
		string url = stBaseURL + "game/GuildJoinRequestAccept.do";
		WWWForm wwwForm = new WWWForm();
		// Both ids go as decimal text, guild first.
		wwwForm.AddField("guild_id", guild_id.ToString());
		wwwForm.AddField("user_id", user_id.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildJoinRequestAccept", funcs);
		// The call needs the session and goes to SERVER_TYPE.SIM.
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
		// NetworkContext.commonURL is read at call time.
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		// A bare ServerWebResponse is returned, so only the shared reply fields come back.
		return new ServerWebResponse ();
	}
}
