/*
 * Builds the call for a member leaving a guild. Create passes the guild and member ids to the
 * private constructor, which binds this class's factories as the base class's delegates. When
 * RequestFactory runs, it passes NetworkContext.commonURL to RequestFactory_Common, which writes
 * both ids as form fields. ResponseFactory returns a plain ServerWebResponse, so the reply has no
 * extra fields to read.
 */
using UnityEngine;

/// <summary>
/// Leaves the guild: user_id is the member who leaves.
/// </summary>
public class GameGuildMemberReleaseRequest : ServerWebRequestFunctions
{
	public int guild_id;
	public int user_id;

	private GameGuildMemberReleaseRequest(
		int guild_id,
		int user_id)
	{
		// The factories are bound as delegates here, so they read guild_id and user_id as those
		// fields stand when the factory is called, not as they were at Create.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_id = guild_id;
		this.user_id = user_id;
	}
	public static GameGuildMemberReleaseRequest Create(
		int guild_id,
		int user_id)
	{
		return new GameGuildMemberReleaseRequest(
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
		// The path is appended with no separator, so the base URL must already end with one.
		string url = stBaseURL + "game/GuildMemberRelease.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("guild_id", guild_id.ToString());
		wwwForm.AddField("user_id", user_id.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildMemberRelease", funcs);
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
