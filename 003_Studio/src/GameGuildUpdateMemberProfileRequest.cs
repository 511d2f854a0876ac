/*
 * Builds the call that sets how the player appears in one guild: a hero, a ship and a comment.
 * Create passes the four values to the constructor, which binds this class's factories as
 * delegates. RequestFactory then supplies NetworkContext.commonURL, and RequestFactory_Common
 * writes the fields. Unlike most of the guild calls here, the reply is parsed into a
 * GameGuildUpdateMemberProfileResponse.
 */
using UnityEngine;

/// <summary>
/// Sets the hero, ship and comment that the player shows in the guild.
/// </summary>
public class GameGuildUpdateMemberProfileRequest : ServerWebRequestFunctions
{
	public int guild_id;
	/// <summary>
	/// The hero and ship ids are long, so ToString writes the full 64-bit value; for example,
	/// 9000000001 is sent as "9000000001".
	/// </summary>
	public long user_hero_id;
	public long user_ship_id;
	public string comment;

	private GameGuildUpdateMemberProfileRequest(
		int guild_id,
		long user_hero_id,
		long user_ship_id,
		string comment)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_id = guild_id;
		this.user_hero_id = user_hero_id;
		this.user_ship_id = user_ship_id;
		this.comment = comment;
	}
	public static GameGuildUpdateMemberProfileRequest Create(
		int guild_id,
		long user_hero_id,
		long user_ship_id,
		string comment)
	{
		return new GameGuildUpdateMemberProfileRequest(
			guild_id, user_hero_id, user_ship_id, comment);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// The path is appended directly to the base URL, which must already end with a separator.
		string url = stBaseURL + "game/GuildUpdateMemberProfile.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("guild_id", guild_id.ToString());
		wwwForm.AddField("user_hero_id", user_hero_id.ToString());
		wwwForm.AddField("user_ship_id", user_ship_id.ToString());
		wwwForm.AddField("comment", comment);
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildUpdateMemberProfile", funcs);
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
	/// <summary>
	/// Choosing this response type is what lets the reply's extra fields be read.
	/// </summary>
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameGuildUpdateMemberProfileResponse ();
	}
}
