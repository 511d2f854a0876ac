/*
 * Builds the call that stores a guild's notice text. Create passes the guild id and text to the
 * constructor, which binds the request and response factories. RequestFactory then supplies
 * NetworkContext.commonURL, and RequestFactory_Common writes the id as decimal text and the notice
 * as given. The reply is a plain ServerWebResponse.
 */
using UnityEngine;

/// <summary>
/// Sets the guild's notice (dictate_comment).
/// </summary>
public class GameGuildUpdateDictateCommentRequest : ServerWebRequestFunctions
{
	public int guild_id;
	/// <summary>
	/// The notice is sent unchanged; nothing on this side checks its length or trims it.
	/// </summary>
	public string dictate_comment;

	private GameGuildUpdateDictateCommentRequest(
		int guild_id,
		string dictate_comment)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.guild_id = guild_id;
		this.dictate_comment = dictate_comment;
	}
	public static GameGuildUpdateDictateCommentRequest Create(
		int guild_id,
		string dictate_comment)
	{
		return new GameGuildUpdateDictateCommentRequest(
			guild_id, dictate_comment);
	}

	/// <summary>
	/// Taking the base URL as a parameter lets a caller build this form against any base;
	/// RequestFactory always passes NetworkContext.commonURL.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GuildUpdateDictateComment.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("guild_id", guild_id.ToString());
		wwwForm.AddField("dictate_comment", dictate_comment);
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildUpdateDictateComment", funcs);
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
