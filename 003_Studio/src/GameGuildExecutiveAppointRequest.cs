/*
 * Sends a guild role change as a session-bound form post. Create stores the guild, member, comment
 * and roll_status, and RequestFactory_Common writes each one as a field with the same name to the
 * appoint endpoint. The fields are read when the factory runs, so changes made after Create are
 * still sent. The reply is parsed only as a plain ServerWebResponse.
 */
using UnityEngine;

/// <summary>
/// Sets a member's role (roll_status) in the guild.
/// </summary>
public class GameGuildExecutiveAppointRequest : ServerWebRequestFunctions
{
	public int guild_id;
	public int user_id;
	public string comment;
	/// <summary>
	/// This is sent as a bare number, and this class gives its values no meaning of its own.
	/// </summary>
	public int roll_status;

	/// <summary>
	/// Private, so Create is the only way to build one. The factory delegates are set first, so the
	/// instance is usable as soon as Create returns.
	/// </summary>
	private GameGuildExecutiveAppointRequest(
		int guild_id,
		int user_id,
		string comment,
		int roll_status)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_id = guild_id;
		this.user_id = user_id;
		this.comment = comment;
		this.roll_status = roll_status;
	}
	public static GameGuildExecutiveAppointRequest Create(
		int guild_id,
		int user_id,
		string comment,
		int roll_status)
	{
		return new GameGuildExecutiveAppointRequest(
			guild_id, user_id, comment, roll_status);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// The path is appended with no separator, so the base URL must end with one.
		string url = stBaseURL + "game/GuildExecutiveAppoint.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("guild_id", guild_id.ToString());
		wwwForm.AddField("user_id", user_id.ToString());
		// The comment string goes into the form unchanged, between the two ids and roll_status.
		wwwForm.AddField("comment", comment);
		wwwForm.AddField("roll_status", roll_status.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildExecutiveAppoint", funcs);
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
		// The shared base comes from NetworkContext.commonURL, read at the moment this runs.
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
