/*
 * Sends quest_id, guild_id and attack_id to game/GuildChainNextQuestBattle.do. Create stores the
 * three ints, and RequestFactory supplies NetworkContext.commonURL. RequestFactory_Common then
 * writes the ints as decimal text into a WWWForm and wraps it in a ServerWebRequest tagged
 * "GameGuildChainNextQuestBattle". ResponseFactory provides the response object that the reply is
 * parsed into.
 */
using UnityEngine;



/// <summary>
/// [重要] Star GameGuildChainNextQuestBattle
/// </summary>
public class GameGuildChainNextQuestBattleRequest : ServerWebRequestFunctions
{
	public int quest_id;
	public int guild_id;
	/// <summary>
	/// attack_id also appears as a field of GameGuildChainReadyQuestBattleResponse and
	/// GameGuildChainNextQuestBattleResponse; this class only sends whatever value it is given.
	/// </summary>
	public int attack_id;

	private GameGuildChainNextQuestBattleRequest(
		int quest_id,
		int guild_id,
		int attack_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.quest_id = quest_id;
		this.guild_id = guild_id;
		this.attack_id = attack_id;
	}
	public static GameGuildChainNextQuestBattleRequest Create(
		int quest_id,
		int guild_id,
		int attack_id)
	{
		return new GameGuildChainNextQuestBattleRequest(
			quest_id,
			guild_id,
			attack_id);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GuildChainNextQuestBattle.do";
		WWWForm wwwForm = new WWWForm();
		// For example, quest_id 7, guild_id 40 and attack_id 3 are sent as "7", "40" and "3".
		wwwForm.AddField("quest_id", quest_id.ToString());
		wwwForm.AddField("guild_id", guild_id.ToString());
		wwwForm.AddField("attack_id", attack_id.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildChainNextQuestBattle", funcs);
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
		return new GameGuildChainNextQuestBattleResponse ();
	}
}
