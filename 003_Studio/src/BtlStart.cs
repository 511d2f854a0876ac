/*
 * Builds the shared battle start state in GameWork.s_btl_start_data and GameWork.s_map_start_data,
 * then switches to the battle scene for quests, expeditions, guild chain, GvG, PvP, grand arena,
 * revenge and replay battles. Most modes take two steps: a public method sends a request through
 * the one static connector, and a callback fills the data and either starts the battle or moves to
 * the "next_enemy" scene. Every callback does nothing when success is false. The player side
 * always goes in player_data[0] and the opponent in player_data[1]. The five m_is_*_battle mode
 * flags are rewritten on each path. Replays skip the server and build both sides from the
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

public class BtlStart
{
	/// <summary>
	/// Set by StartPvPBattle and StartGABattle and run by their callbacks on success. It is not
	/// cleared after it runs, so it stays assigned until the next start call replaces it.
	/// </summary>
	static Action		m_pvp_start_delegate	= null;		// PvPの開始後に持っていくデリゲート
	/// <summary>
	/// GetPvPOpponent resets this to 0 before sending. ReadyGrandAreanaBattle sends its current
	/// value as is. Because the field is public, code elsewhere can raise it between requests.
	/// </summary>
	public static int	m_pvp_ready_count		= 0;		// 次の対戦準備リクエストに送る回数

	/// <summary>
	/// One connector is shared by every request in this class, so IsConnecting and Abort report on
	/// and cancel whichever request was sent last.
	/// </summary>
	static ConnectBase m_Connector = new ConnectBase();

	//----------------------------------------------------------------------------
	/*!
		@brief	通信中かを調べるのです
	*/
	//----------------------------------------------------------------------------
	public static bool IsConnecting()
	{
		return m_Connector.IsConnecting;
	}


	//----------------------------------------------------------------------------
	/*!
		@brief	通信を破棄する
	*/
	//----------------------------------------------------------------------------
	public static void Abort()
	{
		// Aborts only while a request is in flight. When idle this call does nothing.
		if (m_Connector.IsConnecting)
			m_Connector.Abort();
	}

	//----------------------------------------------------------------------------
	/*!
		@brief			PvPの相手を取得する関数
		@param[in]		is_rts	RTS画面から呼ばれたかどうか
	*/
	//----------------------------------------------------------------------------
	public static void GetPvPOpponent(bool is_rts)
	{
		// When called with is_rts true, it returns at once: no request is sent and
		// m_pvp_ready_count keeps its value.
		if (is_rts)
			return;

		// The count is reset before it is packed into the request, so this request always sends 0
		// as its second value. The first value is 0 here, where the revenge path sends a log id
		// instead.
		m_pvp_ready_count = 0;
		m_Connector.Request(
				GameReadyPvPBattleRequest.Create(0, m_pvp_ready_count),
				new Action<bool, ServerWebResponse>(CallbackReadyPvPBattle));
	}

	/*!
	 * 大海戦の対戦相手を取得
	 */
	public static void ReadyGrandAreanaBattle()
	{
		// Sends log id 0 and the current ready count. StartGrandArenaRevenge uses the same request
		// with the roles reversed: a real log id and a count of 0.
		m_Connector.Request(
				GameReadyGABattleRequest.Create(0, m_pvp_ready_count),
				new Action<bool, ServerWebResponse>(CallbackReadyGrandAreanaBattle));
	}

	/*!
	 * 大海戦の対戦相手取得のコールバック関数
	 */
	static void CallbackReadyGrandAreanaBattle(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// Builds every round's data first. This also loads round 0 into player_data, which
			// StartBattle needs.
			CallbackReadyGrandAreanaBattleSub(response);
			// CallbackReadyGrandAreanaBattleSub has just set round to 0, so this comparison is
			// true and the battle scene is pushed with stacking on.
			StartBattle(GameWork.s_btl_start_data.round == 0);
		}
	}
	/// <summary>
	/// Variant with the same data building but no scene change, so the caller decides when the
	/// battle starts.
	/// </summary>
	public static void CallbackReadyGrandAreanaBattleRTS(bool success, ServerWebResponse response)
	{
		if (success)
		{
			CallbackReadyGrandAreanaBattleSub(response);
		}
	}
	/// <summary>
	/// Rebuilds all grand arena data from one response. It runs Init, clears ga_win, stores the
	/// opponent and point data, and sorts the opponent's rounds. It then builds both sides for
	/// every round into ga_player_data[round][0 or 1]. Last, it copies round 0 into player_data
	/// through SetGrandAreanaNextBattle.
	/// </summary>
	static void CallbackReadyGrandAreanaBattleSub(ServerWebResponse response)
	{
		GameReadyGABattleResponse response_cast = response as GameReadyGABattleResponse;
		if (GameWork.s_btl_start_data == null)
			GameWork.s_btl_start_data = new BtlStartData();
		// Init runs on every call, so data left over from an earlier battle is reset before the
		// fields below are written.
		GameWork.s_btl_start_data.Init();

		// 大海戦の開始
		GameWork.s_btl_start_data.start_round	= 0;
		GameWork.s_btl_start_data.round			= 0;
		// A new array with one slot per round, each set to -1 before any round is played.
		GameWork.s_btl_start_data.ga_win		= new int[BtlDef.GA_ROUND_MAX];
		for (int loop = 0; loop < BtlDef.GA_ROUND_MAX; ++loop)
		{
			GameWork.s_btl_start_data.ga_win[loop]		= -1;
		}

		// 対戦相手のデータを取得
		SvOpponentParam opponent_param	= response_cast.opponent_data.param;
		// The opponent's parameters are kept in battle data, and its user id is also copied into
		// map start data.
		GameWork.s_btl_start_data.pvp_oponent_param = opponent_param;

		// IDを保存
		GameWork.s_map_start_data.m_pvp_user_id = opponent_param.user_id;
		GameWork.s_btl_start_data.pvp_point_data = response_cast.points;
		GameWork.s_btl_start_data.pvp_leader_data = response_cast.leader;
		// The grand arena response names this field next_ready_req_cost. The PvP path fills the
		// same slot from next_ready_req_gold.
		GameWork.s_btl_start_data.next_ready_cost	= response_cast.next_ready_req_cost;

		// ラウンド順に並べる
		string player_name = string.Empty;
		// round_data is the same array object the response holds, so sorting it in place reorders
		// it for the round_data[loop] reads below.
		SvGARoundData[] round_data = response_cast.opponent_data.round_data;
		// Sorts ascending by round number, using subtraction as the comparison. For example,
		// rounds {3,1,2} become {1,2,3}, so loop index 0 reads the lowest round.
		Array.Sort(round_data, (a, b) => {
			return a.round - b.round;
		});
		GameWork.s_btl_start_data.replay = false;

		// ラウンドごとのプレイヤーデータを作成
		for (int loop = 0; loop < BtlDef.GA_ROUND_MAX; ++loop)
		{
			// The name is rebuilt on every pass: the opponent's user name followed by the
			// localized BTL_LBL_PIRATES text.
			player_name = opponent_param.user_name + Localization.Get("BTL_LBL_PIRATES");
			// Opponent side, slot 1. The round's party goes through SortOpponentShips and is
			// placed at the fixed PvP enemy position and direction.
			SetPlayerData(out GameWork.s_btl_start_data.ga_player_data[loop][1], SortOpponentShips(response_cast.opponent_data.round_data[loop].party),
						player_name, BtlDef.PvP_ENEMY_INIT_POS, BtlDef.PvP_ENEMY_INIT_DIR);
			player_name = UserDataManager.Param.name + Localization.Get("BTL_LBL_PIRATES");
			// Player side, slot 0. Deck list entry 3 holds one deck per round, and this overload
			// looks each ship up in UserDataManager.Ships. The player is placed at the origin
			// facing 0.
			SetPlayerData(out GameWork.s_btl_start_data.ga_player_data[loop][0], UserDataManager.DeckList[3][loop],
						player_name, Vector3.zero, 0.0f);
			// Each round keeps its own random seed, indexed the same way as ga_player_data.
			GameWork.s_btl_start_data.replay_rand_seed[loop] = response_cast.opponent_data.round_data[loop].rand_seed;
			// Both sides of every round are cut to one soldier per ship before any round is
			// loaded.
			CheckGrandArenaHero(ref GameWork.s_btl_start_data.ga_player_data[loop][0]);
			CheckGrandArenaHero(ref GameWork.s_btl_start_data.ga_player_data[loop][1]);
		}

		// round was set to 0 above, so this loads the first round's pair into player_data.
		SetGrandAreanaNextBattle();
	}


	/// <summary>
	/// Loads the round given by s_btl_start_data.round from the prebuilt ga_player_data into
	/// player_data. It also sets the user's ships from that round's deck, resets the background and
	/// mode flags, and zeroes the damage totals. ga_player_data must already be filled, as
	/// CallbackReadyGrandAreanaBattleSub does.
	/// </summary>
	public static void SetGrandAreanaNextBattle()
	{
		//	プレイヤーのデータをセット
		UserDataManager.SetUserShipFromSortieShipData(UserDataManager.DeckList[3][GameWork.s_btl_start_data.round].deck);
		// Slot 0 is the player and slot 1 the opponent, the same layout every other mode uses.
		GameWork.s_btl_start_data.player_data[0] = GameWork.s_btl_start_data.ga_player_data[GameWork.s_btl_start_data.round][0];
		GameWork.s_btl_start_data.player_data[1] = GameWork.s_btl_start_data.ga_player_data[GameWork.s_btl_start_data.round][1];

		SetDefaultBattleBG();
		// A live grand arena battle sets both the GA and PvP flags. The grand arena replay sets
		// PvP to false.
		GameWork.s_map_start_data.m_is_ga_battle = true;
		GameWork.s_map_start_data.m_is_pvp_battle = true;
		GameWork.s_map_start_data.m_is_revenge_battle = false;
		GameWork.s_map_start_data.m_is_guild_chain_battle = false;
		GameWork.s_map_start_data.m_is_gvg_chain_battle = false;
		GameWork.s_btl_start_data.battle_id		= BATTLE_ID.GA;
		GameWork.s_btl_start_data.time_limit = 0;
		GameWork.s_btl_start_data.victory_conditions = null;
		GameWork.s_btl_start_data.is_player_atk = true;
		// Clears every player's ship and hero damage totals, so totals from an earlier round do
		// not carry over.
		for(int loop_player = 0; loop_player < BtlDef.PLAYER_MAX; ++loop_player)
		{
			for(int loop_ship = 0; loop_ship < BtlDef.SHIP_MAX; ++loop_ship)
				GameWork.s_btl_start_data.total_ship_attack_damage[loop_player][loop_ship] = 0;
			for (int loop_hero = 0; loop_hero < BtlDef.HERO_MAX; ++loop_hero)
				GameWork.s_btl_start_data.total_hero_attack_damage[loop_player][loop_hero] = 0;
		}
	}




	// 大海戦復讐
	public static void StartGrandArenaRevenge(long log_id)
	{
		// Revenge sends the log id and a ready count of 0. The callback below then builds the same
		// round data as a normal grand arena battle.
		m_Connector.Request(GameReadyGABattleRequest.Create(log_id, 0), new Action<bool, ServerWebResponse>(CallbackReadyGrandArenaBattleRevenge));
	}
	static void CallbackReadyGrandArenaBattleRevenge(bool success, ServerWebResponse response)
	{
		if (success)
		{
			CallbackReadyGrandAreanaBattleSub(response);
			// This must come after CallbackReadyGrandAreanaBattleSub, because
			// SetGrandAreanaNextBattle inside it sets m_is_revenge_battle to false.
			GameWork.s_map_start_data.m_is_revenge_battle = true;
			// Fresh builders, the same ones CallbackStartGABattle creates for a normal grand arena
			// battle.
			GameWork.s_btl_start_data.ga_object_param	= new StringBuilder();
			GameWork.s_btl_start_data.ga_damage			= new StringBuilder();
			GameWork.s_btl_start_data.ga_fighting_power	= new StringBuilder();
			// round is 0 after the data is built, so the scene is pushed with stacking on.
			StartBattle(GameWork.s_btl_start_data.round == 0);
		}
	}


	/*!
	 * 大海戦リプレイデータから開始
	 */
	public static void StartGrandArenaReplay(string atk_user_name, string def_user_name, SvShipAllData[] atk_party, SvShipAllData[] def_party
		, int replay_round, int[] replay_ran_seed, int[] replay_start_frame, int[] replay_end_frame)
	{
		// Replay path. No request is sent. Everything comes from the arguments, and the three
		// replay arrays are stored as the same array instances the caller passed.
		if (GameWork.s_btl_start_data == null)
			GameWork.s_btl_start_data = new BtlStartData();
		GameWork.s_btl_start_data.Init();

		// データ系
		GameWork.s_btl_start_data.replay				= true;
		GameWork.s_btl_start_data.replay_round			= replay_round;
		GameWork.s_btl_start_data.replay_rand_seed		= replay_ran_seed;
		GameWork.s_btl_start_data.replay_start_frame	= replay_start_frame;
		GameWork.s_btl_start_data.replay_end_frame		= replay_end_frame;
		GameWork.s_btl_start_data.battle_id				= BATTLE_ID.GA;
		GameWork.s_btl_start_data.time_limit			= 0;
		GameWork.s_btl_start_data.victory_conditions	= null;
		GameWork.s_btl_start_data.is_player_atk			= true;

		// バトルパラメ
		GameWork.s_map_start_data.m_is_pvp_battle = false;
		GameWork.s_map_start_data.m_is_ga_battle = true;
		GameWork.s_map_start_data.m_is_revenge_battle = false;
		GameWork.s_map_start_data.m_is_guild_chain_battle = false;
		GameWork.s_map_start_data.m_is_gvg_chain_battle = false;

		// プレイヤーデータ
		string player_name = atk_user_name + Localization.Get("BTL_LBL_PIRATES");
		// Attacker in slot 0 at the origin, defender in slot 1 at the PvP enemy position.
		// SortOpponentShips reorders both passed arrays in place.
		SetPlayerData(out GameWork.s_btl_start_data.player_data[0], SortOpponentShips(atk_party),
					player_name, Vector3.zero, 0.0f);
		player_name = def_user_name + Localization.Get("BTL_LBL_PIRATES");
		SetPlayerData(out GameWork.s_btl_start_data.player_data[1], SortOpponentShips(def_party),
					player_name, BtlDef.PvP_ENEMY_INIT_POS, BtlDef.PvP_ENEMY_INIT_DIR);
		// Applies the same one-soldier rule as live grand arena rounds.
		CheckGrandArenaHero(ref GameWork.s_btl_start_data.player_data[0]);
		CheckGrandArenaHero(ref GameWork.s_btl_start_data.player_data[1]);

		SetDefaultBattleBG();


		// A replay is started without stacking the scene.
		StartBattle(false);
	}



	// PvPの開始
	public static void StartPvPBattle(int pvp_user, Action del)
	{
		// Kept until CallbackStartPvPBattle succeeds, which runs it before reading the response.
		m_pvp_start_delegate = del;

		// プレイヤー並び取得
		long[] ship_all_id;
		long[] hero_all_id;
		int[] sortie_index;
		int pvp_helper_id;
		// Reads player_data[0], so the player's side must already be set up before this call.
		SetPlayerOrder(out ship_all_id, out hero_all_id,out sortie_index, out pvp_helper_id);

		//　キャンペーン
		CampaignTypeDef[] type = { CampaignTypeDef.QUEST_PVP_DECO_POINT_RATE };
		// Collects the ids of the campaigns returned for the PvP campaign type. An empty list
		// gives an empty id array, which is still sent.
		List<SvCampaignData> camp_data = CampaignUtil.StartBattle(type, true);
		int num = camp_data.Count;
		int[] camp_id = new int[num];
		for (int i = 0; i < num; ++i)
		{
			camp_id[i] = camp_data[i].campaign_id;
		}

		// Ship keys and sortie indexes go in as strings made by GetUnderScoreString, in the order
		// SetPlayerOrder read them from player_data[0].
		m_Connector.Request(
				GameStartPvPBattleRequest.Create(0, m_Connector.GetUnderScoreString<long>(ship_all_id), 
					m_Connector.GetUnderScoreString<int>(sortie_index), pvp_helper_id, camp_id),
				new Action<bool, ServerWebResponse>(CallbackStartPvPBattle));
	}

	/*!
	 *	大海戦開始
	 */
	public static void StartGABattle(int pvp_user, Action del)
	{
		// The grand arena start request takes no arguments. The party was already decided by the
		// ready request.
		m_pvp_start_delegate = del;
		m_Connector.Request(
			GameStartGABattleRequest.Create(),
				new Action<bool, ServerWebResponse>(CallbackStartGABattle));
	}

	// 次のクエストバトルへ遷移
	public static void StartQuestBattle(int quest_id)
	{
		//	プレイヤーの攻め守りを決める
		SetPlayerAtkSide(quest_id);

		// プレイヤー
		long[] ship_all_id;
		long[] hero_all_id;
		int[] sortie_index;
		int pvp_helper_id;
		// SetPlayerAtkSide has already decided is_player_atk. This call reads the current party
		// from player_data[0].
		SetPlayerOrder(out ship_all_id, out hero_all_id, out sortie_index, out pvp_helper_id);

		//	キャンペーン
		CampaignTypeDef[] type = { CampaignTypeDef.QUEST_HIGH_RARITY_CREW_DROP_RATE, CampaignTypeDef.QUEST_SHIP_DRAWING_DROP_RATE, CampaignTypeDef.QUEST_HERO_WANTED_POSTER_DROP_RATE, CampaignTypeDef.QUEST_EXP_RATE, CampaignTypeDef.QUEST_REQ_STAMINA_RATE, 
									 CampaignTypeDef.QUEST_RESOURCE_REWARD_RATE, CampaignTypeDef.QUEST_ITEM_DROP_RATE, CampaignTypeDef.QUEST_CREW_DROP_RATE, CampaignTypeDef.QUEST_CLEAR_GUILD_POINT, CampaignTypeDef.QUEST_CLEAR_GOLD, CampaignTypeDef.QUEST_CLEAR_FOOD, CampaignTypeDef.QUEST_SHIP_DRAWIING_DROP_INEVITABLY
		,CampaignTypeDef.CHEST_EVENT_FEVER, CampaignTypeDef.CHEST_EVENT_RUSH
		};
		// A broader set of quest and chest campaign types than PvP, passed with false as the
		// second argument where PvP passes true.
		List<SvCampaignData> camp_data = CampaignUtil.StartBattle(type, false);
		int num = camp_data.Count;
		int[] camp_id = new int[num];
		for (int i = 0; i < num; ++i)
		{
			camp_id[i] = camp_data[i].campaign_id;
		}

		// The base quest's type picks one of three requests: expedition, guild chain battle, or a
		// normal quest for any other type. The normal request adds 1 or 0 from m_is_quest_raid.
		if (QuestUtil.GetBaseQuestByID(quest_id).type == (int)QuestDef.Type.EXPEDITION) {
			//	遠征開始
			m_Connector.Request(
				GameStartExpeditionBattleRequest.Create(quest_id, m_Connector.GetUnderScoreString<long>(ship_all_id),
				 m_Connector.GetUnderScoreString<int>(sortie_index), pvp_helper_id, camp_id),
				new Action<bool, ServerWebResponse>(CallbackStartExpeditionBattle));
		} else if (QuestUtil.GetBaseQuestByID(quest_id).type == (int)QuestDef.Type.GUILD_CHAIN_BATTLE) {
			// The guild chain request also sends the guild id, the current attack id and hero ids,
			// and it uses the guild error handler in place of the default.
			m_Connector.Request(
			GameGuildChainStartQuestBattleRequest.Create(quest_id, UserDataManager.GuildID, GameWork.s_btl_start_data.guild_chain_attack_id, 
				pvp_helper_id, camp_id, m_Connector.GetUnderScoreString<long>(ship_all_id), 
				m_Connector.GetUnderScoreString<long>(hero_all_id), m_Connector.GetUnderScoreString<int>(sortie_index)),
				new Action<bool, ServerWebResponse>(CallbackGuildChainStartQuestBattle), false, true, new ServerWebAccessManager.ErrorMessageHandler(Guild.GuildErrorHandler));
		} else {
			//	通常クエスト開始
			m_Connector.Request(
				GameStartQuestBattleRequest.Create(quest_id, m_Connector.GetUnderScoreString<long>(ship_all_id),
					m_Connector.GetUnderScoreString<int>(sortie_index), pvp_helper_id, camp_id, (GameWork.s_map_start_data.m_is_quest_raid)? 1 : 0),
				new Action<bool, ServerWebResponse>(CallbackStartQuestBattle));
		}
	}

	// PvPの復讐
	public static void StartPvPRevenge(long log_id, int user_id, string name)
	{
		// These map start fields are set before Init, which resets only s_btl_start_data, so the
		// ids survive. The revenge flag set below is not changed by CallbackReadyPvPBattleRevenge.
		GameWork.s_map_start_data.m_pvp_user_id			= user_id;
		GameWork.s_map_start_data.m_revenge_battle_id	= log_id;

		//	データリンク
		if (GameWork.s_btl_start_data == null)
			GameWork.s_btl_start_data = new BtlStartData();
		GameWork.s_btl_start_data.Init();
		GameWork.s_map_start_data.m_is_pvp_battle = true;
		GameWork.s_map_start_data.m_is_ga_battle = false;
		GameWork.s_map_start_data.m_is_revenge_battle = true;
		GameWork.s_map_start_data.m_is_guild_chain_battle = false;
		GameWork.s_map_start_data.m_is_gvg_chain_battle = false;

		//	通信
		m_Connector.Request(
				GameReadyPvPBattleRequest.Create(log_id, 0),
				new Action<bool, ServerWebResponse>(CallbackReadyPvPBattleRevenge)
				);
	}
	/// <summary>
	/// Sets the GvG flag before the request is sent. Location comes from map start data, and null
	/// is passed as the third request value.
	/// </summary>
	public static void StartGvGBattle()
	{
		//	ＧｖＧはデュエル扱い
		GameWork.s_map_start_data.m_is_gvg_chain_battle = true;

		// プレイヤー並び取得
		long[] ship_all_id;
		long[] hero_all_id;
		int[] sortie_index;
		int pvp_helper_id;
		SetPlayerOrder(out ship_all_id, out hero_all_id, out sortie_index, out pvp_helper_id);
		int location = GameWork.s_map_start_data.m_gvg_location;
		m_Connector.Request(
		GameGvgStartBattleRequest.Create(location, GameWork.s_btl_start_data.gvg_chain_attack_id, null,
			m_Connector.GetUnderScoreString<long>(ship_all_id), 
			m_Connector.GetUnderScoreString<long>(hero_all_id), m_Connector.GetUnderScoreString<int>(sortie_index)),
			new Action<bool, ServerWebResponse>(CallbackGvGChainStartBattle), false, true, new ServerWebAccessManager.ErrorMessageHandler(Guild.GuildErrorHandler));
	}

	// 出撃部隊選択画面の遷移
	public static void SortieSelect(int max_sortie, Action del)
	{
		// The screen is a new GameObject under the scene manager. Its component gets the delegate
		// to run and the maximum sortie count.
		GameObject obj = new GameObject("SortieSelect");
		SceneManager.AddChild(obj);
		SortieSelect	sortie_select = obj.AddComponent<SortieSelect>();
		sortie_select.SetDelegate(del);
		sortie_select.SetMax(max_sortie);
	}

	/*!
	 * 船の並びからプレイヤーのデータを作成する
	 */
	public static void SetPlayerData(out BtlStartPlayerData bspd, SvShipAllData[] ships, string pl_name, Vector3 init_pos, float init_dir, SvFriendProfileData helper_data = null)
	{
		// out gives each call a new BtlStartPlayerData. One ship entry is made per array element,
		// in array order, with names "SHIP0", "SHIP1" and so on. An empty array gives an empty
		// ship_data.
		bspd				= new BtlStartPlayerData();
		bspd.init_pos		= init_pos;
		bspd.init_dir		= init_dir;
		bspd.name			= pl_name;
		bspd.helper_data	= helper_data;
		bspd.ship_data		= new BtlStartShipData[ships.Length];
		for(int loop = 0; loop < ships.Length; ++loop)
		{
			SvShipAllData	ship_data	= ships[loop];
			BtlStartShipData	bssd	= new BtlStartShipData();
			bssd.name				= "SHIP" + loop;
			bssd.ship_all_data		= ship_data;
			bssd.btl_ship_id		= ship_data.ship_id;
			bspd.ship_data[loop]	= bssd;
		}
	}
	/// <summary>
	/// Same as the array overload, but each deck entry's ship_id is looked up in
	/// UserDataManager.Ships, so the user's stored ship data is used rather than server data.
	/// </summary>
	public static void SetPlayerData(out BtlStartPlayerData bspd, SvDeckData deck, string pl_name, Vector3 init_pos, float init_dir, SvFriendProfileData helper_data = null)
	{
		bspd				= new BtlStartPlayerData();
		bspd.init_pos		= init_pos;
		bspd.init_dir		= init_dir;
		bspd.name			= pl_name;
		bspd.helper_data	= helper_data;
		bspd.ship_data		= new BtlStartShipData[deck.deck.Length];
		for(int loop = 0; loop < deck.deck.Length; ++loop)
		{
			SvShipAllData	ship_data	= UserDataManager.Ships[deck.deck[loop].ship_id];
			BtlStartShipData	bssd	= new BtlStartShipData();
			bssd.name				= "SHIP" + loop;
			bssd.ship_all_data		= ship_data;
			bssd.btl_ship_id		= ship_data.ship_id;
			bspd.ship_data[loop]	= bssd;
		}
	}

	// 戦闘開始
	static void StartBattle()
	{
		// The parameterless form always pushes the battle scene with stacking on.
		StartBattle(true);
	}
	/// <summary>
	/// Sets the battle return flag and clears Title.s_btl_start_data. During a tutorial it stops
	/// there, with no scene change. Otherwise it clears the continue data and goes to "battle",
	/// through SimMain when one exists and through SceneManager when not. stack is passed as the
	/// fourth argument.
	/// </summary>
	static void StartBattle(bool stack)
	{
		GameWork.s_map_start_data.m_is_battle_return = true;
		Title.s_btl_start_data = null;
		if(!TutorialManager.IsTutorial)
		{
			// カウントをクリア
			GameWork.s_btl_start_data.continue_data = null;
			GameWork.s_btl_start_data.continue_count = 0;

			// スタック追加してバトルシーンへ遷移
			if(SimMain.GetSimMain() != null)
				SimMain.ChangeSceneFromSim("battle", SceneManager.Type.Object, false, stack, true, true, true, true);
			else
				SceneManager.ChangeScene("battle", SceneManager.Type.Object, false, stack, true, true, true, true);
		}
	}

	// フレンドの武将をセットする
	static void SetFriendHero(SvSoldierTeamObj friend_hero)
	{
		// ヒーローがいないのならスル~
		if (friend_hero == null || friend_hero.hero == null || friend_hero.hero.hero_id == 0)
			return;
		// Only the player's side, slot 0, is searched, and only the first ship of type DECK
		// receives the friend hero. If no ship is of type DECK, nothing changes.
		foreach (BtlStartShipData ship_data in GameWork.s_btl_start_data.player_data[0].ship_data) {
			if (ship_data.btl_ship_type == BTL_SHIP_TYPE.DECK) {
				// Grows the soldier array by one and puts the friend last. For example, 2 soldiers
				// become an array of 3 with the friend at index 2.
				SvSoldierTeamObj[] soldiers = new SvSoldierTeamObj[ship_data.ship_all_data.soldiers.Length + 1];
				for (int i = 0; i < ship_data.ship_all_data.soldiers.Length; ++i) {
					soldiers[i] = ship_data.ship_all_data.soldiers[i];
				}
				soldiers[soldiers.Length - 1] = friend_hero;
				ship_data.ship_all_data.soldiers = soldiers;
				// Stops after the first match, so the friend hero is added to one ship at most.
				break;
			}
		}
	}

	//	ロードしたプレイヤーのデータからプレイヤーの船の並びを取得する
	public static void SetPlayerOrder(out long[] user_ship_id, out long[] user_hero_id, out int[] sortie_index, out int helper_id)
	{
		//	プレイヤーのパーティを取得
		BtlStartPlayerData	atk_player	= GameWork.s_btl_start_data.player_data[0];
		//	フレンドのＩＤを取得
		helper_id = (atk_player.helper_data == null) ? 0 : atk_player.helper_data.user_id;
		//	プレイヤーの船のデータを取得
		BtlStartShipData[]	ships		= atk_player.ship_data;

		//	出撃順の数だけ配列を作成
		user_ship_id	= new long[ships.Length];
		// All three output arrays have one slot per ship in player_data[0]. helper_id is 0 when no
		// helper is set.
		user_hero_id	= new long[ships.Length];
		sortie_index	= new int[ships.Length];
		// 船の情報をセットする
		for(int loop = 0; loop < ships.Length; ++loop)
		{
			// Each ship must have at least one soldier with a hero, because soldiers[0].hero is
			// read for every ship.
			user_ship_id[loop] = ships[loop].ship_all_data.key;
			sortie_index[loop] = ships[loop].ship_all_data.sortie_index;
			user_hero_id[loop] = ships[loop].ship_all_data.soldiers[0].hero.user_hero_id;
		}
	}

	//	バトルスタート画面で設定するデータを初期化
	static void SetDefaultBattleBG()
	{
		// Used by PvP, grand arena and GvG. Quest callbacks overwrite both values with the base
		// quest's own values.
		GameWork.s_btl_start_data.bg_model	= "_other_rtsarea_ocean_01_01_";
		GameWork.s_btl_start_data.bgm_name	= "RTS_02";
	}
	/// <summary>
	/// An enemy_atk of 1 or more makes the player defend. For example, enemy_atk 0 gives
	/// is_player_atk true, and 2 gives false.
	/// </summary>
	private static void SetPlayerAtkSide(int quest_id)
	{
		//	プレイヤーの攻めを決める
		if (1 <= QuestUtil.GetBaseQuestByID(quest_id).enemy_atk)
		{
			GameWork.s_btl_start_data.is_player_atk = false;
		}
		else
		{
			GameWork.s_btl_start_data.is_player_atk = true;
		}
	}

	//--------------------------------------------------------------
	/*
		サーバー通信コールバック
	*/
	//--------------------------------------------------------------
	static void CallbackStartQuestBattle(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// On success it stores the battle id, turns every mode flag off, logs a QUEST_START
			// event with the last quest id, and puts the server's enemy in slot 1. It then adds
			// the friend hero, copies the base quest's settings, and starts without stacking.
			GameStartQuestBattleResponse response_cast = response as GameStartQuestBattleResponse;

			// 遷移フラグON
			GameWork.s_map_start_data.m_quest_battle_id = response_cast.quest_battle_id;
			GameWork.s_map_start_data.m_is_pvp_battle = false;
			GameWork.s_map_start_data.m_is_ga_battle = false;
			GameWork.s_map_start_data.m_is_revenge_battle = false;
			GameWork.s_map_start_data.m_is_guild_chain_battle = false;
			GameWork.s_map_start_data.m_is_gvg_chain_battle = false;

			// Analytics event with category QUEST_START and the last quest id as its value.
			GoAnalytics.TrackEvent ( "GAMEPLAY", new Dictionary<string, object>()
									   {{ "category"	, "QUEST_START" }
									   ,{ "value"		, QuestUtil.GetLastQuestId() }});

			// 敵の船データをセットする
			if (response_cast.enemy_ships != null)
			{
				// The server sends a 2D position, and its y becomes the world z with height 0. For
				// example, x 10 and y 20 give (10, 0, 20).
				Vector3 pos		= new Vector3 (response_cast.enemy_pos_x, 0.0f, response_cast.enemy_pos_y);
				float dir		= response_cast.enemy_dir;
				string name	    = QuestUtil.GetLastBaseQuest().name_text;
				// Quest enemies keep the server's ship order. The expedition path sorts them
				// first.
				SetPlayerData(out GameWork.s_btl_start_data.player_data[1], response_cast.enemy_ships, name, pos, dir);
			}

			//	フレンドの武将を設定
			SetFriendHero(response_cast.friend_hero);

			//	バトルスタートデータ作成
			GameWork.s_btl_start_data.battle_id			= BATTLE_ID.QUEST;
			// Background, music, time limit and chain end round all come from the last base quest,
			// not from the response.
			GameWork.s_btl_start_data.bg_model			= QuestUtil.GetLastBaseQuest().bg_model;
			GameWork.s_btl_start_data.bgm_name			= QuestUtil.GetLastBaseQuest().bgm_name;
			GameWork.s_btl_start_data.time_limit		=  QuestUtil.GetLastBaseQuest().time_limit;
			GameWork.s_btl_start_data.victory_conditions = response_cast.victory_conditions;
			GameWork.s_btl_start_data.sp_ship_num		= response_cast.sp_ship_num;
			GameWork.s_btl_start_data.chain_round_end	= QuestUtil.GetLastBaseQuest().chain_battle_round;

			//	バトルスタート
			StartBattle(false);
		}
	}
	static void CallbackGuildChainStartQuestBattle(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// Same shape as the quest callback, but with the guild chain flag on, battle id GUILD,
			// sp_ship_num 0, and the round range taken from the response.
			GameGuildChainStartQuestBattleResponse response_cast = response as GameGuildChainStartQuestBattleResponse;

			// 遷移フラグON
			GameWork.s_map_start_data.m_is_pvp_battle = false;
			GameWork.s_map_start_data.m_is_ga_battle = false;
			GameWork.s_map_start_data.m_is_revenge_battle = false;
			GameWork.s_map_start_data.m_is_guild_chain_battle = true;
			GameWork.s_map_start_data.m_is_gvg_chain_battle = false;

			// 敵の船データをセットする
			if (response_cast.enemy_ships != null)
			{
				Vector3 pos		= new Vector3 (response_cast.enemy_pos_x, 0.0f, response_cast.enemy_pos_y);
				float dir		= response_cast.enemy_dir;
				string name		= QuestUtil.GetLastBaseQuest().name_text;
				SetPlayerData(out GameWork.s_btl_start_data.player_data[1], response_cast.enemy_ships, name, pos, dir);
			}

			//	フレンドの武将を設定
			SetFriendHero(response_cast.friend_hero);

			//	バトルスタートデータ作成
			GameWork.s_btl_start_data.battle_id			= BATTLE_ID.GUILD;
			GameWork.s_btl_start_data.bg_model			= QuestUtil.GetLastBaseQuest().bg_model;
			GameWork.s_btl_start_data.bgm_name			= QuestUtil.GetLastBaseQuest().bgm_name;
			GameWork.s_btl_start_data.time_limit		= QuestUtil.GetLastBaseQuest().time_limit;
			GameWork.s_btl_start_data.victory_conditions = response_cast.victory_conditions;
			GameWork.s_btl_start_data.sp_ship_num		= 0;
			GameWork.s_btl_start_data.chain_round_end	= response_cast.end_round;
			// The server's round counts from 1 and this field from 0. For example, round 3 becomes
			// 2 in both start_round and round.
			GameWork.s_btl_start_data.start_round		= response_cast.round - 1;
			GameWork.s_btl_start_data.round				= response_cast.round - 1;

			// バトルスタート
			StartBattle(false);
		}
	}
	//	遠征開始のコールバック
	static	void	CallbackStartExpeditionBattle(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// Unlike a normal quest, the expedition sorts enemy ships, places them at the fixed
			// PvP enemy position, sets no victory conditions, and stacks the scene.
			GameStartExpeditionBattleResponse response_cast = response as GameStartExpeditionBattleResponse;
			// 遷移フラグON
			GameWork.s_map_start_data.m_quest_battle_id = response_cast.quest_battle_id;
			GameWork.s_map_start_data.m_is_pvp_battle = false;
			GameWork.s_map_start_data.m_is_ga_battle = false;
			GameWork.s_map_start_data.m_is_revenge_battle = false;
			GameWork.s_map_start_data.m_is_guild_chain_battle = false;
			GameWork.s_map_start_data.m_is_gvg_chain_battle = false;

			// 敵の船データをセットする
			if (response_cast.enemy_ships != null)
			{
				string name	    = QuestUtil.GetLastBaseQuest().name_text;
				// The sorted array replaces the response's field, which is also the same array
				// SortOpponentShips reordered in place.
				response_cast.enemy_ships = SortOpponentShips(response_cast.enemy_ships);
				SetPlayerData(out GameWork.s_btl_start_data.player_data[1], response_cast.enemy_ships, name, BtlDef.PvP_ENEMY_INIT_POS, BtlDef.PvP_ENEMY_INIT_DIR);
			}

			//	フレンドの武将を設定
			SetFriendHero(response_cast.friend_hero);

			//	バトルスタートデータ作成
			GameWork.s_btl_start_data.battle_id			= BATTLE_ID.QUEST;
			GameWork.s_btl_start_data.bg_model			= QuestUtil.GetLastBaseQuest().bg_model;
			GameWork.s_btl_start_data.bgm_name			= QuestUtil.GetLastBaseQuest().bgm_name;
			GameWork.s_btl_start_data.time_limit		= QuestUtil.GetLastBaseQuest().time_limit;
			GameWork.s_btl_start_data.victory_conditions = null;
			//	バトルスタート
			StartBattle();
		}
	}

	//	PvPの戦闘の共通部分
	static bool CallbackReadyPvPBattleSub(ServerWebResponse response)
	{
		// Returns false without touching battle data when the opponent has no ships, either null
		// or an empty array. Init runs only after both checks pass.
		GameReadyPvPBattleResponse response_cast = response as GameReadyPvPBattleResponse;
		//	データまでたどり着けない場合はエラー
		if (response_cast.opponent_data.ships == null)
			return false;
		if (response_cast.opponent_data.ships.Length <= 0)
			return false;

		if (GameWork.s_btl_start_data == null)
			GameWork.s_btl_start_data = new BtlStartData();
		GameWork.s_btl_start_data.Init();

		// 対戦相手のデータを取得
		SvOpponentParam opponent_param = response_cast.opponent_data.param;
		// Opponent ships are sorted in place before being placed in slot 1 at the PvP enemy
		// position.
		SvShipAllData[] opponent_ships =  SortOpponentShips(response_cast.opponent_data.ships);

		// 相手の名前設定
		string opponent_name = opponent_param.user_name + Localization.Get("BTL_LBL_PIRATES");
		SetPlayerData(out GameWork.s_btl_start_data.player_data[1], opponent_ships,
					opponent_name, BtlDef.PvP_ENEMY_INIT_POS, BtlDef.PvP_ENEMY_INIT_DIR);

		// IDを保存
		GameWork.s_btl_start_data.pvp_oponent_param	= opponent_param;
		GameWork.s_map_start_data.m_pvp_user_id		= opponent_param.user_id;
		GameWork.s_btl_start_data.pvp_point_data		= response_cast.points;
		GameWork.s_btl_start_data.pvp_leader_data = response_cast.leader;
		// The PvP response names this field next_ready_req_gold, and it fills the same slot the
		// grand arena path fills from next_ready_req_cost.
		GameWork.s_btl_start_data.next_ready_cost	= response_cast.next_ready_req_gold;
		GameWork.s_btl_start_data.replay			= false;
		return true;
	}
	//	PvPのコールバック
	static void CallbackReadyPvPBattle(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// The battle does not start here. SortieSelect opens with a limit of 7, and
			// StartBattle runs only when that screen calls the delegate.
			if (CallbackReadyPvPBattleSub(response))
			{
				// 遷移フラグON
				GameWork.s_map_start_data.m_is_pvp_battle = true;
				GameWork.s_map_start_data.m_is_ga_battle = false;
				GameWork.s_map_start_data.m_is_revenge_battle = false;
				GameWork.s_map_start_data.m_is_guild_chain_battle = false;
				GameWork.s_map_start_data.m_is_gvg_chain_battle = false;

				//	バトルスタートデータ作成
				GameWork.s_btl_start_data.battle_id			= BATTLE_ID.PVP;
				GameWork.s_btl_start_data.time_limit		= 0;
				GameWork.s_btl_start_data.victory_conditions = null;
				GameWork.s_btl_start_data.is_player_atk		= true;
				SetDefaultBattleBG();
				SortieSelect(7, () => {
					StartBattle();
				});
			}
		}
	}
	//	RTS画面からのみＰｖＰ時の処理
	public static	void	CallbackReadyPvPBattleRTS(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// The return value of CallbackReadyPvPBattleSub is ignored, so an opponent with no
			// ships just leaves the previous battle data as it was.
			CallbackReadyPvPBattleSub(response);
		}
	}

	static void CallbackReadyPvPBattleRevenge(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// Leaves the revenge and guild flags as StartPvPRevenge set them, so the revenge flag
			// stays true.
			if (CallbackReadyPvPBattleSub(response))
			{
				// 遷移フラグON
				GameWork.s_map_start_data.m_is_pvp_battle = true;
				GameWork.s_map_start_data.m_is_ga_battle = false;
				GameWork.s_map_start_data.m_is_gvg_chain_battle = false;

				//	バトルスタートデータ作成
				GameWork.s_btl_start_data.battle_id			= BATTLE_ID.PVP;
				GameWork.s_btl_start_data.time_limit		= 0;
				GameWork.s_btl_start_data.victory_conditions = null;
				GameWork.s_btl_start_data.is_player_atk		= true;
				SetDefaultBattleBG();
				SortieSelect(7, () => {
					StartBattle();
				});
			}
		}
	}

	//	PvP開始時のコールバック。
	static void CallbackStartPvPBattle(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// The stored delegate runs before the response is read, so it sees the data as it
			// stood before this callback changed it.
			if (m_pvp_start_delegate != null)
				m_pvp_start_delegate();

			GameStartPvPBattleResponse response_cast = response as GameStartPvPBattleResponse;

			// The PvP battle id is kept in the same map start field that quests use for their
			// battle id.
			GameWork.s_map_start_data.m_quest_battle_id	= response_cast.pvp_battle_id;

			GameWork.s_btl_start_data.victory_conditions = null;
			//	フレンドの武将を設定
			SetFriendHero(response_cast.friend_hero);
		}
	}

	//	GA
	static	void	CallbackStartGABattle(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// Runs the same shared delegate as the PvP path, then stores the grand arena battle id
			// and new result builders.
			if (m_pvp_start_delegate != null)
				m_pvp_start_delegate();

			GameStartGABattleResponse response_cast = response as GameStartGABattleResponse;

			GameWork.s_map_start_data.m_quest_battle_id	= response_cast.ga_battle_id;

			GameWork.s_btl_start_data.victory_conditions = null;
			GameWork.s_btl_start_data.ga_object_param	= new StringBuilder();
			GameWork.s_btl_start_data.ga_damage			= new StringBuilder();
			GameWork.s_btl_start_data.ga_fighting_power	= new StringBuilder();
		}
	}

	/// <summary>
	/// Reorders the given array in place and returns that same array. The mother ship's sortie
	/// index is found first, or 0 if there is none, and the last match wins. Gold resource ships
	/// move to that index plus 1 and food resource ships to plus 2, then all ships are sorted
	/// ascending. For example, mother 2, others 0 and 1, gold 6 and food 5 give gold 3, food 4, and
	/// the order 0, 1, 2, 3, 4.
	/// </summary>
	public static SvShipAllData[] SortOpponentShips(SvShipAllData[] opponet_ships)
	{
		//	母艦を探すと共に、出撃場所の割り当てを合わせる
		int mother_place = 0;
		for (int i = 0; i < opponet_ships.Length; ++i)
		{
			if (ShipUtil.IsMotherShip(opponet_ships[i].ship_id))
				mother_place = opponet_ships[i].sortie_index;
		}
		//	資源船だった場合は出撃場所を変更する
		for (int i = 0; i < opponet_ships.Length; ++i)
		{
			BTL_SHIP_TYPE type = ShipUtil.GetShipType(opponet_ships[i].ship_id);
			switch (type)
			{
				case BTL_SHIP_TYPE.RESOURCE_GOLD:
					opponet_ships[i].sortie_index = mother_place + 1;
					break;
				case BTL_SHIP_TYPE.RESOURCE_FOOD:
					opponet_ships[i].sortie_index = mother_place + 2;
					break;
			}
		}
		//	出撃場所で差があったのでソート。
		Array.Sort(opponet_ships, (a,b) => {
			return a.sortie_index - b.sortie_index;
		});
        return opponet_ships;
    }

	//	次のクエストバトルを開始する
	static public	void	RequestNextChainBattle()
	{
		// Collects the result of the battle just fought from BtlMain and sends it to ask for the
		// next chain round. CallbackNextChainBattle handles the reply.
		bool is_alive			= BtlMain.GetBtlMain().m_game_param.IsWin();
		int star_condition		= BtlMain.GetBtlMain().m_game_param.CalcStarCount();
		// Item counts are sent only for a win. A loss sends 0 for both.
		int got_item_count		= (is_alive)? BtlMain.GetBtlMain().m_game_param.m_got_item_count : 0;
		int sp_item_count		= (is_alive)? BtlMain.GetBtlMain().m_game_param.m_sp_item_count : 0;

		// round counts from 0, so the next enemy round sent to the server is the current value
		// plus 1. For example, round 0 sends 1.
		int enemy_round			= GameWork.s_btl_start_data.round + 1;
		long quest_battle_id	= GameWork.s_map_start_data.m_quest_battle_id;

		string object_param		= UIResult.GetResultObjectParamString(true);
		string damage_param		= UIResult.GetResultDamageString();
		string fighting_power	= UIResult.GetResultFightingPowerString();
		// The remaining time is cut to whole units. For example, a limit of 180 and a timer of
		// 42.7 give 137.3, which is sent as 137.
		int time_left			= (int)(BtlMain.GetBtlMain().m_game_param.m_time_limit - BtlMain.GetBtlMain().m_game_param.m_timer);

		// Defeated ship and hero ids and levels are each turned into arrays and then strings, in
		// the order the battle recorded them.
		m_Connector.Request(
				GameNextQuestBattleRequest.Create(quest_battle_id,
								enemy_round, (is_alive)? 1 : 0, star_condition,
								m_Connector.GetUnderScoreString<long>(BtlMain.GetBtlMain().m_game_param.m_defeat_ship_id.ToArray()),
								m_Connector.GetUnderScoreString<int>(BtlMain.GetBtlMain().m_game_param.m_defeat_ship_lv.ToArray()),
								m_Connector.GetUnderScoreString<int>(BtlMain.GetBtlMain().m_game_param.m_defeat_hero_id.ToArray()),
								m_Connector.GetUnderScoreString<int>(BtlMain.GetBtlMain().m_game_param.m_defeat_hero_lv.ToArray()),
								got_item_count, sp_item_count, time_left, object_param, damage_param, fighting_power),
				new Action<bool, ServerWebResponse>(CallbackNextChainBattle)
			);
	}
	//	次のクエストバトルを開始する
	static void	CallbackNextChainBattle(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// Fills the next enemy like the quest start callback, but adds no friend hero and
			// changes to "next_enemy" without stacking, where the start callback calls
			// StartBattle.
			GameNextQuestBattleResponse response_cast = response as GameNextQuestBattleResponse;

			// 遷移フラグON
			GameWork.s_map_start_data.m_quest_battle_id = response_cast.quest_battle_id;
			GameWork.s_map_start_data.m_is_pvp_battle = false;
			GameWork.s_map_start_data.m_is_ga_battle = false;
			GameWork.s_map_start_data.m_is_revenge_battle = false;
			GameWork.s_map_start_data.m_is_guild_chain_battle = false;
			GameWork.s_map_start_data.m_is_gvg_chain_battle = false;

			// 敵の船データをセットする
			if (response_cast.enemy_ships != null)
			{
				Vector3 pos		= new Vector3 (response_cast.enemy_pos_x, 0.0f, response_cast.enemy_pos_y);
				float dir		= response_cast.enemy_dir;
				string name	    = QuestUtil.GetLastBaseQuest().name_text;
				SetPlayerData(out GameWork.s_btl_start_data.player_data[1], response_cast.enemy_ships, name, pos, dir);
			}

			//	バトルスタートデータ作成
			GameWork.s_btl_start_data.victory_conditions = response_cast.victory_conditions;
			GameWork.s_btl_start_data.battle_id			= BATTLE_ID.QUEST;
			GameWork.s_btl_start_data.bg_model			= QuestUtil.GetLastBaseQuest().bg_model;
			GameWork.s_btl_start_data.bgm_name			= QuestUtil.GetLastBaseQuest().bgm_name;
			GameWork.s_btl_start_data.time_limit		= QuestUtil.GetLastBaseQuest().time_limit;
			GameWork.s_btl_start_data.sp_ship_num		= response_cast.sp_ship_num;
			//	次のクエストバトルへ遷移
			SceneManager.ChangeScene("next_enemy", SceneManager.Type.Object, false, false, true, false, true, true);
		}
	}

	/*!
	 * 大海戦データの補正
	 *	船ごとの武将を先頭の１人だけにする
	 */
	static	public	void	CheckGrandArenaHero(ref BtlStartPlayerData bspd)
	{
		// Ships with zero or one soldier are left alone. Ships with more get a new one-element
		// array holding their first soldier.
		for (int loop = 0; loop < bspd.ship_data.Length; ++loop)
		{
			if (bspd.ship_data[loop].ship_all_data.soldiers.Length > 1)
			{
				BtlFunc.DEBUG_BREAK();
				SvSoldierTeamObj	spare_data	= new SvSoldierTeamObj();
				spare_data = bspd.ship_data[loop].ship_all_data.soldiers[0];
				// The array is replaced on ship_all_data itself, so every holder of that ship data
				// object sees the shorter list.
				bspd.ship_data[loop].ship_all_data.soldiers = new SvSoldierTeamObj[1];
				bspd.ship_data[loop].ship_all_data.soldiers[0] = spare_data;
			}
		}
	}

	/* ギルド用*/
	/*!
	 * 次のクエストチェーンバトルのリクエスト
	 */
	static	public	void	RequestGuildChainNextQuestBattle()
	{
		// Sends the last quest id, the guild id and the current guild chain attack id, with the
		// guild error handler.
		m_Connector.Request(
				GameGuildChainNextQuestBattleRequest.Create(
						QuestUtil.GetLastQuestId(), UserDataManager.GuildID, GameWork.s_btl_start_data.guild_chain_attack_id),
						new Action<bool, ServerWebResponse>(CallbackGuildChainNextQuestBattle), false, true, new ServerWebAccessManager.ErrorMessageHandler(Guild.GuildErrorHandler));
	}

	static	void	CallbackGuildChainNextQuestBattle(bool success, ServerWebResponse response)
	{
		if (success == true)
		{
			// On success it stores the new attack_id for the next guild request and converts the
			// 1-based round to 0-based. For example, round 2 becomes 1. It then moves to
			// "next_enemy".
			GameGuildChainNextQuestBattleResponse	response_cast	= response as GameGuildChainNextQuestBattleResponse;

			// 遷移フラグON
			GameWork.s_map_start_data.m_is_pvp_battle = false;
			GameWork.s_map_start_data.m_is_ga_battle = false;
			GameWork.s_map_start_data.m_is_revenge_battle = false;
			GameWork.s_map_start_data.m_is_guild_chain_battle = true;
			GameWork.s_map_start_data.m_is_gvg_chain_battle = false;

			// 敵の船データをセットする
			if (response_cast.enemy_ships != null)
			{
				Vector3 pos		= new Vector3 (response_cast.enemy_pos_x, 0.0f, response_cast.enemy_pos_y);
				float dir		= response_cast.enemy_dir;
				string name	    = QuestUtil.GetLastBaseQuest().name_text;
				SetPlayerData(out GameWork.s_btl_start_data.player_data[1], response_cast.enemy_ships, name, pos, dir);
			}

			//	バトルスタートデータ作成
			GameWork.s_btl_start_data.victory_conditions	= response_cast.victory_conditions;
			GameWork.s_btl_start_data.guild_chain_attack_id	= response_cast.attack_id;
			GameWork.s_btl_start_data.battle_id				= BATTLE_ID.QUEST;
			GameWork.s_btl_start_data.bg_model				= QuestUtil.GetLastBaseQuest().bg_model;
			GameWork.s_btl_start_data.bgm_name				= QuestUtil.GetLastBaseQuest().bgm_name;
			GameWork.s_btl_start_data.time_limit			= QuestUtil.GetLastBaseQuest().time_limit;
			GameWork.s_btl_start_data.round					= response_cast.round - 1;
			//	次のクエストバトルへ遷移
			SceneManager.ChangeScene("next_enemy", SceneManager.Type.Object, false, false, true, false, true, true);
		}
	}

	/* ＧｖＧ用*/
	//	ＧｖＧ開始のコールバック
	static	void	CallbackGvGChainStartBattle(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// Sets the default background, then replaces its music with "RTS_05". Enemies use the
			// fixed PvP position unless is_boss is 1, in which case the server's position is used.
			GameGvgStartBattleResponse response_cast = response as GameGvgStartBattleResponse;

			// 遷移フラグON
			GameWork.s_map_start_data.m_is_pvp_battle = false;
			GameWork.s_map_start_data.m_is_ga_battle = false;
			GameWork.s_map_start_data.m_is_revenge_battle = false;
			GameWork.s_map_start_data.m_is_guild_chain_battle = false;
			GameWork.s_map_start_data.m_is_gvg_chain_battle = true;

			SetDefaultBattleBG();
			GameWork.s_btl_start_data.bgm_name	= "RTS_05";
			// 敵の船データをセットする
			if (response_cast.enemy_ships != null)
			{
				Vector3 pos		= BtlDef.PvP_ENEMY_INIT_POS;
				float dir		= BtlDef.PvP_ENEMY_INIT_DIR;
				if (response_cast.is_boss == 1)
				{
					pos		= new Vector3 (response_cast.enemy_pos_x, 0.0f, response_cast.enemy_pos_y);
					dir		= response_cast.enemy_dir;
				}
				// Name built from the response's enemy name plus the localized BTL_LBL_PIRATES
				// text, not from quest data.
				string name	    = response_cast.enemy_name + Localization.Get("BTL_LBL_PIRATES");
				SetPlayerData(out GameWork.s_btl_start_data.player_data[1], response_cast.enemy_ships, name, pos, dir);
			}

			//	バトルスタートデータ作成
			GameWork.s_btl_start_data.victory_conditions	= response_cast.victory_conditions;
			GameWork.s_btl_start_data.battle_id				= BATTLE_ID.GVG;
			GameWork.s_btl_start_data.time_limit			= 0;
			GameWork.s_btl_start_data.is_player_atk			= true;
			GameWork.s_btl_start_data.sp_ship_num			= 0;
			GameWork.s_btl_start_data.chain_round_end		= response_cast.end_round;
			// The server's round counts from 1. For example, round 1 becomes 0 in both start_round
			// and round.
			GameWork.s_btl_start_data.start_round		= response_cast.round - 1;
			GameWork.s_btl_start_data.round				= response_cast.round - 1;
			GameWork.s_btl_start_data.gvg_boss_flag		= response_cast.is_boss;
			// A bonus_color of 0 means no bonus. Any other value is used as the index into
			// color_bonus_hero, and that slot gets bonus_value.
			if (response_cast.bonus_color != 0)
			{
				GameWork.s_btl_start_data.color_bonus_hero[response_cast.bonus_color]	= response_cast.bonus_value;
			}
			//	バトルスタート
			StartBattle(false);
		}
	}
	/*!
	 * 次のクエストチェーンバトルのリクエスト
	 */
	static	public	void	RequestGvGChainNextBattle()
	{
		// Sends the location, the current GvG attack id, and the replay command string from the
		// running battle's replay controller.
		int		location	= GameWork.s_map_start_data.m_gvg_location;
		m_Connector.Request(
				GameGvgNextBattleRequest.Create(location, GameWork.s_btl_start_data.gvg_chain_attack_id, BtlMain.GetBtlMain().m_replay_controller.CreateReplayCommandString()),
						new Action<bool, ServerWebResponse>(CallbackGvGChainNextBattle), false, true, new ServerWebAccessManager.ErrorMessageHandler(Guild.GuildErrorHandler));
	}

	static	void	CallbackGvGChainNextBattle(bool success, ServerWebResponse response)
	{
		if (success == true)
		{
			// Same enemy placement rule as the GvG start callback. It also stores the new
			// attack_id for the next request and the 0-based round, then goes to "next_enemy".
			GameGvgNextBattleResponse	response_cast	= response as GameGvgNextBattleResponse;

			// 遷移フラグON
			GameWork.s_map_start_data.m_is_pvp_battle = false;
			GameWork.s_map_start_data.m_is_ga_battle = false;
			GameWork.s_map_start_data.m_is_revenge_battle = false;
			GameWork.s_map_start_data.m_is_guild_chain_battle = false;
			GameWork.s_map_start_data.m_is_gvg_chain_battle = true;

			// 敵の船データをセットする
			if (response_cast.enemy_ships != null)
			{
				Vector3 pos;
				float dir;
				if (response_cast.is_boss == 1)
				{
					pos		= new Vector3 (response_cast.enemy_pos_x, 0.0f, response_cast.enemy_pos_y);
					dir		= response_cast.enemy_dir;
				}
				else
				{
					pos		= BtlDef.PvP_ENEMY_INIT_POS;
					dir		= BtlDef.PvP_ENEMY_INIT_DIR;
				}
				string name	    = response_cast.enemy_name + Localization.Get("BTL_LBL_PIRATES");
				SetPlayerData(out GameWork.s_btl_start_data.player_data[1], response_cast.enemy_ships, name, pos, dir);
			}

			//	バトルスタートデータ作成
			GameWork.s_btl_start_data.victory_conditions	= response_cast.victory_conditions;
			GameWork.s_btl_start_data.gvg_chain_attack_id	= response_cast.attack_id;
			GameWork.s_btl_start_data.battle_id				= BATTLE_ID.GVG;
			GameWork.s_btl_start_data.round					= response_cast.round - 1;
			GameWork.s_btl_start_data.gvg_boss_flag		= response_cast.is_boss;
			//	次のクエストバトルへ遷移
			SceneManager.ChangeScene("next_enemy", SceneManager.Type.Object, false, false, true, false, true, true);

		}
	}

	/*!
	 * ＰｖＰリプレイデータの開始
	 */
	static	public	void	StartPvPReplay(string atk_user_name, string def_user_name, SvShipAllData[] atk_party, SvShipAllData[] def_party, string replay_cmd)
	{
		// Resets battle data, marks a PvP battle with the default background, and passes the rest
		// to the shared replay setup.
		if (GameWork.s_btl_start_data == null)
			GameWork.s_btl_start_data = new BtlStartData();
		GameWork.s_btl_start_data.Init();

		GameWork.s_btl_start_data.battle_id = BATTLE_ID.PVP;
		GameWork.s_map_start_data.m_is_pvp_battle = true;
		GameWork.s_map_start_data.m_is_gvg_chain_battle = false;
		SetDefaultBattleBG();

		StartReplayCommon(atk_user_name, def_user_name, atk_party, def_party, replay_cmd);
	}
	/*!
	 * ＧｖＧリプレイデータの開始
	 */
	static	public	void	StartGvGReplay(string atk_user_name, string def_user_name, SvShipAllData[] atk_party, SvShipAllData[] def_party, string replay_cmd)
	{
		if (GameWork.s_btl_start_data == null)
			GameWork.s_btl_start_data = new BtlStartData();
		GameWork.s_btl_start_data.Init();

		// Sets the same background as PvP but "RTS_05" music, with the GvG flag on and the PvP
		// flag off.
		GameWork.s_btl_start_data.battle_id = BATTLE_ID.GVG;
		GameWork.s_map_start_data.m_is_gvg_chain_battle = true;
		GameWork.s_map_start_data.m_is_pvp_battle = false;
		GameWork.s_btl_start_data.bg_model				= "_other_rtsarea_ocean_01_01_";
		GameWork.s_btl_start_data.bgm_name				= "RTS_05";

		StartReplayCommon(atk_user_name, def_user_name, atk_party, def_party, replay_cmd);
	}

	/*!
	 * ＧｖＧとＰｖＰの共通データへ格納する
	 */
	static	void	StartReplayCommon(string atk_user_name, string def_user_name, SvShipAllData[] atk_party, SvShipAllData[] def_party, string replay_cmd)
	{
		// データ系
		GameWork.s_btl_start_data.replay				= true;
		// Stores the replay command string used to drive the battle. The mode flags set by the
		// caller are kept, and only the GA, revenge and guild chain flags are cleared.
		GameWork.s_btl_start_data.replay_cmd			= replay_cmd;
		GameWork.s_btl_start_data.time_limit			= 0;
		GameWork.s_btl_start_data.victory_conditions	= null;
		GameWork.s_btl_start_data.is_player_atk			= true;

		// バトルパラメ
		GameWork.s_map_start_data.m_is_ga_battle = false;
		GameWork.s_map_start_data.m_is_revenge_battle = false;
		GameWork.s_map_start_data.m_is_guild_chain_battle = false;

		// プレイヤーデータ
		string player_name = atk_user_name + Localization.Get("BTL_LBL_PIRATES");
		// Both parties are reordered in place by SortOpponentShips. The attacker is placed at the
		// origin in slot 0, and the defender at the PvP enemy position in slot 1.
		SetPlayerData(out GameWork.s_btl_start_data.player_data[0], SortOpponentShips(atk_party), player_name, Vector3.zero, 0.0f);
		player_name = def_user_name + Localization.Get("BTL_LBL_PIRATES");
		SetPlayerData(out GameWork.s_btl_start_data.player_data[1], SortOpponentShips(def_party), player_name, BtlDef.PvP_ENEMY_INIT_POS, BtlDef.PvP_ENEMY_INIT_DIR);

		// Replays start without stacking the battle scene.
		StartBattle(false);
	}
}
