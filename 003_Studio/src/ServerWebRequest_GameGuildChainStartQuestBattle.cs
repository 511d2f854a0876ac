/*
 * Builds the POST for the guild chain quest battle start call and turns the reply into a typed
 * object. Create stores the eight inputs and wires RequestFactory and ResponseFactory into
 * inherited delegates. The form is built only when RequestFactory runs, against
 * NetworkContext.commonURL. The reply starts with defaults and is filled by a stepwise parse
 * helper that ParseResponse drives.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGuildChainStartQuestBattleRequest : ServerWebRequestFunctions
{
	public int quest_id;
	public int guild_id;
	public int attack_id;
	public int friend_id;
	/// <summary>
	/// Sent as one repeated campaign_id field per element. A null array and an empty array are both
	/// allowed and send nothing.
	/// </summary>
	public int[] campaign_id;
	/// <summary>
	/// The three list strings go into the form exactly as given, with no formatting or checks here,
	/// so the caller builds their contents.
	/// </summary>
	public string user_ship_id_list;
	public string user_hero_id_list;
	public string sortie_index_list;
	private
	GameGuildChainStartQuestBattleRequest(
		int quest_id,
		int guild_id,
		int attack_id,
		int friend_id,
		int[] campaign_id,
		string user_ship_id_list,
		string user_hero_id_list,
		string sortie_index_list)
		: base()
	{
		// Stores the factories in inherited delegate fields instead of building the form now. The
		// form reads the fields when RequestFactory runs, so changing a field after Create but
		// before that call changes what is sent.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.quest_id = quest_id;
		this.guild_id = guild_id;
		this.attack_id = attack_id;
		this.friend_id = friend_id;
		this.campaign_id = campaign_id;
		this.user_ship_id_list = user_ship_id_list;
		this.user_hero_id_list = user_hero_id_list;
		this.sortie_index_list = sortie_index_list;
	}
	/// <summary>
	/// The constructor is private, so this is the only way to construct the request. The campaign
	/// array is held by reference, so later changes the caller makes to that array show up in the
	/// form.
	/// </summary>
	static public GameGuildChainStartQuestBattleRequest Create(
		int quest_id,
		int guild_id,
		int attack_id,
		int friend_id,
		int[] campaign_id,
		string user_ship_id_list,
		string user_hero_id_list,
		string sortie_index_list)
	{
		return new GameGuildChainStartQuestBattleRequest(quest_id,
		                                                 guild_id,
		                                                 attack_id,
		                                                 friend_id,
		                                                 campaign_id,
		                                                 user_ship_id_list,
		                                                 user_hero_id_list,
		                                                 sortie_index_list);
	}
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// Plain concatenation with no separator check: stBaseURL must already end with the path
		// separator, or "game/..." runs into its last segment.
		string strURL = stBaseURL + "game/GuildChainStartQuestBattle.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("quest_id",quest_id.ToString());
		wwwForm.AddField("guild_id",guild_id.ToString());
		wwwForm.AddField("attack_id",attack_id.ToString());
		wwwForm.AddField("friend_id",friend_id.ToString());
		// For campaign_id {3, 7} the loop adds campaign_id=3 and then campaign_id=7 under the same
		// name. The Length check only skips a loop that would add nothing anyway.
		if(campaign_id != null && campaign_id.Length > 0)
		{
			foreach(int val in campaign_id) {
				wwwForm.AddField("campaign_id",val.ToString());
			}
		}
		wwwForm.AddField("user_ship_id_list",user_ship_id_list);
		wwwForm.AddField("user_hero_id_list",user_hero_id_list);
		wwwForm.AddField("sortie_index_list",sortie_index_list);

		// The name string passed here is the same text the response sets as its __type.
		ServerWebRequest request = new ServerWebRequest(
			strURL,
			wwwForm,
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			"GameGuildChainStartQuestBattle",
			funcs);
		// Both settings are applied to the built request before it is returned, so any caller
		// receives it already configured.
		request.sessionExist = true;
		request.ServerType = SERVER_TYPE.SIM;
		return request;
	}
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
	{
		// Binds the shared NetworkContext.commonURL. RequestFactory_Common stays public for
		// callers that need a different base.
		return RequestFactory_Common(
			rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	/// <summary>
	/// Static and parameterless so it fits the response delegate. Each call returns a new response
	/// holding constructor defaults.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildChainStartQuestBattleResponse();
	}
}

public class GameGuildChainStartQuestBattleResponse : ServerWebResponse
{
	/// <summary>
	/// Arrays start null and the object fields start as empty instances, so only the arrays need
	/// null checks when the parse helper leaves them unset.
	/// </summary>
	public SvShipAllData[] enemy_ships;
	public float enemy_pos_x;
	public float enemy_pos_y;
	public float enemy_dir;
	public int round;
	public int end_round;
	public int attack_id;
	public SvSoldierTeamObj friend_hero;
	public SvVictoryCondition[] victory_conditions;
	public SvGuildChainSaveData save_data;
	public
	GameGuildChainStartQuestBattleResponse()
	{
		enemy_ships = null;
		enemy_pos_x = 0f;
		enemy_pos_y = 0f;
		enemy_dir = 0f;
		round = 0;
		end_round = 0;
		attack_id = 0;
		friend_hero = new SvSoldierTeamObj();
		victory_conditions = null;
		save_data = new SvGuildChainSaveData();
		__type = "GameGuildChainStartQuestBattle";
	}
	/// <summary>
	/// Advances the helper's iterator one step per outer step. C# forbids yield return inside a try
	/// that has a catch, so only MoveNext is guarded. A throw is passed to SetException and ends
	/// the loop without rethrowing, and nothing the helper already wrote into this object is rolled
	/// back.
	/// </summary>
	override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator ite = ServerResponseParseHelper.ParseClass_GameGuildChainStartQuestBattleResponse(dictionary, this);
		while (true) {
			try {
				if (!ite.MoveNext()) {
					break;
				}
			} catch (Exception ex) {
				SetException(ex);
				break;
			}
			// Yields the inner iterator itself rather than its Current, so the caller sees one
			// step for each helper step.
			yield return ite;
		}
	}
}
