/*
 * Carries a new guild's settings from Create to the server. The private constructor copies every
 * argument into public fields and wires the factory delegates. RequestFactory_Common later turns
 * those fields into form fields with the same names. Because the form is built only when the
 * factory runs, any change to the public fields after Create still reaches the request. The reply
 * is read as a bare ServerWebResponse, so no field specific to guild creation is kept from it.
 */
using UnityEngine;

/// <summary>
/// Creates a guild with the player as its leader, the profile given and the hero and ship the player shows in it.
/// </summary>
public class GameGuildCreateRequest : ServerWebRequestFunctions
{
	public int user_id;
	public long user_hero_id;
	public long user_ship_id;
	public string guild_name;
	/// <summary>
	/// This is sent as its own form field, separate from user_id, and both values go exactly as
	/// given.
	/// </summary>
	public int leader_user_id;
	public int attribute;
	public int level_condition;
	public int rookie_condition;
	public int approve_status;
	public string comment;

	private GameGuildCreateRequest(
		int user_id,
		long user_hero_id,
		long user_ship_id,
		string guild_name,
		int leader_user_id,
		int attribute,
		int level_condition,
		int rookie_condition,
		int approve_status,
		string comment)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.user_id = user_id;
		this.user_hero_id = user_hero_id;
		this.user_ship_id = user_ship_id;
		this.guild_name = guild_name;
		this.leader_user_id = leader_user_id;
		this.attribute = attribute;
		this.level_condition = level_condition;
		this.rookie_condition = rookie_condition;
		this.approve_status = approve_status;
		this.comment = comment;
	}
	public static GameGuildCreateRequest Create(
		int user_id,
		long user_hero_id,
		long user_ship_id,
		string guild_name,
		int leader_user_id,
		int attribute,
		int level_condition,
		int rookie_condition,
		int approve_status,
		string comment)
	{
		return new GameGuildCreateRequest(
			user_id, user_hero_id, user_ship_id, guild_name, leader_user_id, attribute, level_condition, rookie_condition, approve_status, comment);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// No separator is inserted between the base and "game/GuildCreate.do", so the base must
		// end with one.
		string url = stBaseURL + "game/GuildCreate.do";
		WWWForm wwwForm = new WWWForm();
		// Numbers go as their decimal text, because every WWWForm field added here is a string.
		wwwForm.AddField("user_id", user_id.ToString());
		wwwForm.AddField("user_hero_id", user_hero_id.ToString());
		wwwForm.AddField("user_ship_id", user_ship_id.ToString());
		// guild_name and comment are passed on as given, with no trimming or length check in this
		// class.
		wwwForm.AddField("guild_name", guild_name);
		wwwForm.AddField("leader_user_id", leader_user_id.ToString());
		wwwForm.AddField("attribute", attribute.ToString());
		wwwForm.AddField("level_condition", level_condition.ToString());
		wwwForm.AddField("rookie_condition", rookie_condition.ToString());
		wwwForm.AddField("approve_status", approve_status.ToString());
		wwwForm.AddField("comment", comment);
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildCreate", funcs);
		// These two flags send the call with the player's session and to SERVER_TYPE.SIM, the same
		// as every request in this group.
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
		// NetworkContext.commonURL is read when the factory is invoked, not when Create runs.
		// Calling RequestFactory_Common directly lets a caller use a different base.
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		// The reply is a plain ServerWebResponse, so the caller keeps no created-guild data from
		// this call.
		return new ServerWebResponse ();
	}
}
