/*
 * Builds the guild search call from five conditions. Create passes them through the private
 * constructor, which also binds RequestFactory and ResponseFactory as the base class's delegates.
 * RequestFactory later supplies NetworkContext.commonURL, and RequestFactory_Common writes each
 * condition as a form field. The reply is read into a GameGuildSearchResponse rather than a bare
 * ServerWebResponse.
 */
using UnityEngine;

/// <summary>
/// Searches guilds: an empty name or -1 leaves that condition out.
/// </summary>
public class GameGuildSearchRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// These fields are public, so they can be changed after Create; the form is built from the
	/// values they hold when the factory runs.
	/// </summary>
	public string guild_name;
	public int attribute;
	public int level_condition;
	public int rookie_condition;
	public int approve_status;

	private GameGuildSearchRequest(
		string guild_name,
		int attribute,
		int level_condition,
		int rookie_condition,
		int approve_status)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_name = guild_name;
		this.attribute = attribute;
		this.level_condition = level_condition;
		this.rookie_condition = rookie_condition;
		this.approve_status = approve_status;
	}
	public static GameGuildSearchRequest Create(
		string guild_name,
		int attribute,
		int level_condition,
		int rookie_condition,
		int approve_status)
	{
		return new GameGuildSearchRequest(
			guild_name, attribute, level_condition, rookie_condition, approve_status);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GuildSearch.do";
		WWWForm wwwForm = new WWWForm();
		// guild_name goes in as given. The numeric conditions are turned into decimal text, so a
		// -1 is sent as "-1".
		wwwForm.AddField("guild_name", guild_name);
		wwwForm.AddField("attribute", attribute.ToString());
		wwwForm.AddField("level_condition", level_condition.ToString());
		wwwForm.AddField("rookie_condition", rookie_condition.ToString());
		wwwForm.AddField("approve_status", approve_status.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildSearch", funcs);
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
	/// The response type chosen here decides which class parses the search reply.
	/// </summary>
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameGuildSearchResponse ();
	}
}
