/*
 * Builds the call that changes a guild's settings: name, attribute, level and rookie conditions,
 * approval status and comment. Create passes all seven values through the private constructor,
 * which binds the request and response factories as the base class's delegates. When
 * RequestFactory runs, it supplies NetworkContext.commonURL, and RequestFactory_Common writes
 * every field on each call. Leaving a setting as it is therefore relies on the markers named in
 * the summary, not on leaving a field out. The reply is a plain ServerWebResponse.
 */
using UnityEngine;

/// <summary>
/// Changes the guild's profile: an empty string or -1 leaves that field as it is.
/// </summary>
public class GameGuildUpdateProfileRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Like the other fields, this one is public; whatever the fields hold when the factory runs is
	/// what gets sent.
	/// </summary>
	public int guild_id;
	public string guild_name;
	public int attribute;
	public int level_condition;
	public int rookie_condition;
	public int approve_status;
	public string comment;

	private GameGuildUpdateProfileRequest(
		int guild_id,
		string guild_name,
		int attribute,
		int level_condition,
		int rookie_condition,
		int approve_status,
		string comment)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_id = guild_id;
		this.guild_name = guild_name;
		this.attribute = attribute;
		this.level_condition = level_condition;
		this.rookie_condition = rookie_condition;
		this.approve_status = approve_status;
		this.comment = comment;
	}
	public static GameGuildUpdateProfileRequest Create(
		int guild_id,
		string guild_name,
		int attribute,
		int level_condition,
		int rookie_condition,
		int approve_status,
		string comment)
	{
		return new GameGuildUpdateProfileRequest(
			guild_id, guild_name, attribute, level_condition, rookie_condition, approve_status, comment);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GuildUpdateProfile.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("guild_id", guild_id.ToString());
		// Strings go in as given. The int settings become decimal text, so a -1 marker is sent as
		// "-1".
		wwwForm.AddField("guild_name", guild_name);
		wwwForm.AddField("attribute", attribute.ToString());
		wwwForm.AddField("level_condition", level_condition.ToString());
		wwwForm.AddField("rookie_condition", rookie_condition.ToString());
		wwwForm.AddField("approve_status", approve_status.ToString());
		wwwForm.AddField("comment", comment);
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildUpdateProfile", funcs);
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
