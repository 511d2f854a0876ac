/*
 * Builds the POST for game/StartQuestBattle.do straight from its public fields. RequestFactory
 * reads NetworkContext.commonURL when it is called, writes the form and returns a request with
 * sessionExist and the SIM server type set. ResponseFactory returns the
 * GameStartQuestBattleResponse for the reply. Because the fields are public, edits made after
 * Create are what gets sent.
 */
using UnityEngine;

/// <summary>
/// Request that starts a quest battle with the chosen ships, sortie lines, helper and campaigns (raid: 1 skips the fight).
/// </summary>
public class GameStartQuestBattleRequest : ServerWebRequestFunctions
{
	public int quest_id;
	public string user_ship_id;
	public string sortie_index;
	public int friend_id;
	public int[] campaign_id;
	public int is_raid;

	private GameStartQuestBattleRequest(int quest_id, string user_ship_id, string sortie_index, int friend_id, int[] campaign_id, int is_raid)
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.quest_id = quest_id;
		this.user_ship_id = user_ship_id;
		this.sortie_index = sortie_index;
		this.friend_id = friend_id;
		this.campaign_id = campaign_id;
		this.is_raid = is_raid;
	}

	/// <summary>
	/// is_raid defaults to 0, so callers that omit it still send the field as "0".
	/// </summary>
	public static GameStartQuestBattleRequest Create(int quest_id, string user_ship_id, string sortie_index, int friend_id, int[] campaign_id, int is_raid = 0)
	{
		return new GameStartQuestBattleRequest(quest_id, user_ship_id, sortie_index, friend_id, campaign_id, is_raid);
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		string url = NetworkContext.commonURL + "game/StartQuestBattle.do";

		WWWForm form = new WWWForm();
		form.AddField("quest_id", this.quest_id.ToString());
		// Null strings go out as empty fields, which keeps both keys in every form.
		form.AddField("user_ship_id", this.user_ship_id != null ? this.user_ship_id : string.Empty);
		form.AddField("sortie_index", this.sortie_index != null ? this.sortie_index : string.Empty);
		form.AddField("friend_id", this.friend_id.ToString());
		// The campaign_id key is repeated once per id, in array order; a null array adds nothing.
		if (this.campaign_id != null)
		{
			foreach (int v in this.campaign_id) form.AddField("campaign_id", v.ToString());
		}
		// is_raid is sent unconditionally, after any campaign entries.
		form.AddField("is_raid", this.is_raid.ToString());

		ServerWebRequest cRequest = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameStartQuestBattle", funcs);
		cRequest.sessionExist = true;
		cRequest.ServerType = SERVER_TYPE.SIM;
		return cRequest;
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameStartQuestBattleResponse();
	}
}
