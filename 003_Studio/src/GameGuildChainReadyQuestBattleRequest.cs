/*
 * Sends quest_id and guild_id to game/GuildChainReadyQuestBattle.do. The private constructor
 * stores them and sets the factory delegates. RequestFactory passes NetworkContext.commonURL to
 * RequestFactory_Common, which turns the ids into form fields and builds the ServerWebRequest with
 * sessionExist true. ResponseFactory returns GameGuildChainReadyQuestBattleResponse.
 */
using UnityEngine;



/// <summary>
/// [重要] Star GameGuildChainReadyQuestBattle
/// </summary>
public class GameGuildChainReadyQuestBattleRequest : ServerWebRequestFunctions
{
	public int quest_id;
	public int guild_id;

	/// <summary>
	/// Private, so Create is the only entry; the two ids are set at construction but stay public
	/// and writable until the factory reads them.
	/// </summary>
	private GameGuildChainReadyQuestBattleRequest(
		int quest_id,
		int guild_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.quest_id = quest_id;
		this.guild_id = guild_id;
	}
	public static GameGuildChainReadyQuestBattleRequest Create(
		int quest_id,
		int guild_id)
	{
		return new GameGuildChainReadyQuestBattleRequest(
			quest_id,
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
		string url = stBaseURL + "game/GuildChainReadyQuestBattle.do";
		WWWForm wwwForm = new WWWForm();
		// For example, quest_id 12 and guild_id 900 are sent as "12" and "900"; int.ToString adds
		// a leading minus for negative values.
		wwwForm.AddField("quest_id", quest_id.ToString());
		wwwForm.AddField("guild_id", guild_id.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildChainReadyQuestBattle", funcs);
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
		return new GameGuildChainReadyQuestBattleResponse ();
	}
}
