/*
 * Drives the post-battle result screen: Start picks one coroutine by battle kind (grand arena,
 * PvP, guild chain, GvG chain or ordinary quest), and each coroutine reports the battle to the
 * server and waits on m_is_connect_end until the matching callback stores the server's result. It
 * then spawns result panels under m_contents_root, plays the win or loss jingle and runs
 * tutorials. Quest-style flows keep user parameters and friend-shared quests from before the
 * report and refresh user data afterwards, so the before and after values can be compared. Player
 * input reaches a flow only through Next, which sets m_next_mode, and each flow finishes by
 * setting m_end. Static helpers turn ship, hero, damage and fighting-power state into
 * underscore-separated strings for the end-battle requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LinqWrapper;

/// <summary>
/// One MonoBehaviour owns the whole result sequence; the child panels receive a reference back
/// through m_owner or their Open call.
/// </summary>
public class UIResult : MonoBehaviour {

	public GameParam m_game_param;						// ゲームパラメータ
	/// <summary>
	/// Taken from BtlMain's game param in Start. RequestEndBattle and SetResourceOverText read
	/// index 0 of m_got_resouce as gold and index 1 as food.
	/// </summary>
	public GameResultData m_result_data;				// ゲームパラメータ（リザルト
	public GameObject m_contents01_prefab;
	/// <summary>
	/// Level panel created by CreateContents01. The quest flow destroys it through
	/// DestroyContents01 before the item panel appears.
	/// </summary>
	public UIResultLevel m_contents01;

	public GameObject m_contents02_prefab;
	/// <summary>
	/// Item panel, parented to this object rather than to m_contents_root. It is created only when
	/// rewards or drop crews exist.
	/// </summary>
	public UIResultItem m_contents02;

	public GameObject m_pvp_contents_prefab;
	public UIResultPvP m_pvp_contents;

	public GameObject m_ga_contents_prefab;
	public UIResultGrandArena m_ga_contents;

	public GameObject m_contents_exploit_prefab;
	/// <summary>
	/// Replaced each time the exploit button opens a new panel.
	/// </summary>
	public UIResultExploit m_contents_exploit;

	public UIEventListener m_next_button;
	public UIEventListener m_exploit_button;

	public GameObject m_contents_root;

	/// <summary>
	/// Filled by CopyItemData with the player's holdings for each reward, keyed by the reward's
	/// index in the rewards array. Rewards the player did not already hold get no entry.
	/// </summary>
	public Dictionary<int, SvItemData> m_old_items;

	/// <summary>
	/// One connector serves every request made here; OpenPvPContents also hands it to the PvP
	/// panel.
	/// </summary>
	ConnectBase m_Connector = new ConnectBase();
	/// <summary>
	/// Handshake flag between requests and coroutines. The request methods set or clear it, the
	/// callbacks set it on success, and the flows spin on it before moving on.
	/// </summary>
	bool m_is_connect_end;
	/// <summary>
	/// Set by Next. The quest flow clears it again before showing the item panel, so each panel
	/// needs its own press.
	/// </summary>
	bool m_next_mode;
	/// <summary>
	/// Public completion flag, set once the flow's last wait has ended.
	/// </summary>
	public bool m_end;

	/// <summary>
	/// Filled by the PvP callback and passed to the PvP panel; the grand arena field below works
	/// the same way for its panel.
	/// </summary>
	SvPvPResultData m_pvp_result_data;
	SvGAResultData m_ga_result_data;

	//-------------------------------------
	SvGuildChainQuestResultData m_guild_chain_result_data;
	/// <summary>
	/// Stored by the GvG callback; the GvG flow shows m_gvg_got_point instead of this data.
	/// </summary>
	SvGuildChainQuestResultData m_gvg_result_data;

	/// <summary>
	/// Level-up data from the quest or PvP end response. It stays null for the other battle kinds,
	/// since Start clears it.
	/// </summary>
	public SvLevelupData m_sv_levelup_data;

	/// <summary>
	/// Friend-shared quests from before the report; GetFriendShareQuests_New compares the refreshed
	/// list against it.
	/// </summary>
	SvQuestAllData[] m_old_share_quests;

	//-------------------------------------
	static public SvUserParam s_old_user_param = new SvUserParam();

	//-----------------------------------------
	void Start()
	{
		// Flags and server results are reset before any flow coroutine starts reading them.
		m_is_connect_end = false;
		m_next_mode = false;
		m_end = false;
		m_result_data = BtlMain.GetBtlMain().m_game_param.GetResult();
		m_game_param = BtlMain.GetBtlMain().m_game_param;
		m_pvp_result_data = null;
		m_ga_result_data = null;
		m_sv_levelup_data = null;

		// The exploit button is bound at once, so it works while the first panel is still
		// animating.
		m_exploit_button.onClick = OnClickExploit;

		// Battle kinds are tested in this order, so a battle flagged as grand arena never takes
		// the PvP path. Anything unmatched falls back to the ordinary quest flow.
		if( BtlMain.GetBtlMain().IsGABattle() )
		{
			// Grand arena results offer no exploit panel.
			m_exploit_button.gameObject.SetActive( false );
			StartCoroutine( StartGrandArena() );
		}
		else
		if( BtlMain.GetBtlMain().IsPvPBattle() )
		{
			StartCoroutine( StartPvP() );
		}
		else
		if( BtlMain.GetBtlMain().IsGuildChainBattle() )
		{
			StartCoroutine( StartGuildChainBattle() );
		}
		else
		if( BtlMain.GetBtlMain().IsGvGChainBattle() )
		{
			StartCoroutine( StartGvGBattle() );
		}
		else
		{
			StartCoroutine( StartQuest() );			// 通常リザルト
		}
	}

	void OnDestory()
	{
		// Aborts a request still in flight on m_Connector.
		if(m_Connector != null)
		{
			if( m_Connector.IsConnecting )
			{
				m_Connector.Abort();
			}
		}
	}

	void Update()
	{
	}

	//-----------------------------------------
	// 通常リザルト
	IEnumerator StartQuest()
	{
		// Both snapshots must be taken before RequestEndBattle and RequestGetUserData change the
		// data they are compared with later.
		CopyUserParam();
		CopyOldFriendShareQuest();

		// Waits until the level panel's opening animation ends, then one more frame before
		// starting its effects.
		yield return StartCoroutine( CreateContents01() );
		yield return null;
		m_contents01.ShowQuestContens();			// 演出はセットしただけだと動かないのでセットしてあげる
		m_contents01.SetScale();

		// Reports the battle. The loop below waits for the callback, or for RequestEndBattle's own
		// shortcuts, to set m_is_connect_end.
		RequestEndBattle();
		while( !m_is_connect_end )				{ yield return null; }					// 報酬もらう等完了するまで待機

		yield return new WaitForSeconds(0.5f);

		SetResultBGM( IsWin() );

		// Reads current holdings for each reward before RequestGetUserData refreshes them.
		CopyItemData();

		// Second server round trip. RequestGetUserData clears m_is_connect_end first, so this wait
		// is not satisfied by the earlier report.
		RequestGetUserData();
		while(!m_is_connect_end)				{ yield return null; }

		// Runs after the refresh, so quests opened by this battle show up as new against the
		// earlier snapshot.
		SetNewFriendShareQuest();

		yield return StartCoroutine( RequestTutorial_Lose() );

		SetResourceOverText();

		// The level-up effect starts only after the refreshed user data and the over-cap messages
		// are in place.
		m_contents01.StartLevelUp();		

		while( !m_next_mode )					{ yield return null; }			// 次ボタンが押されてたら抜ける

		// Rewards and drop crews both come from the end-battle response stored in
		// GameWork.s_btl_result_data. With neither, the item panel and its tutorials are skipped.
		bool exist_reward = ExistRewardItem();
		bool exist_drop_crew = ExistDropCrew();
		if (exist_reward || exist_drop_crew)
		{
			// Cleared so that the item panel waits for its own Next press.
			m_next_mode = false;
			DestroyContents01();
			CreateContents02();
			// ドロップクルーがあったらチュートリアル
			if (exist_drop_crew)
			{
				// Each tutorial request is followed by a wait until TutorialManager reports no
				// tutorial running, so tutorials play one after another.
				TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.RTS_CrewDrop);
				while (TutorialManager.IsTutorial)
				{
					yield return null;
				}
			}

			if (exist_reward)
			{
				// Flags are set from the rewards' categories, so each tutorial is requested at
				// most once however many matching rewards arrived.
				bool get_wanted_poster = false;
				bool get_desing_drowing = false;
				foreach (var item in GameWork.s_btl_result_data.result_data.rewards)
				{
					switch (item.reward_data.category)
					{
					case 18 /*WANTED_POSTER*/: get_wanted_poster = true; break;
					case 17 /*DESIGN_DROWING*/: get_desing_drowing = true; break;
					}
				}

				// 手配書チュートリアル
				if (get_wanted_poster)
				{
					TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.RTS_WantedPoster);
					while (TutorialManager.IsTutorial)
					{
						yield return null;
					}
				}

				// 設計図チュートリアル
				if (get_desing_drowing)
				{
					TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.RTS_ShipDesignDrawing);
					while (TutorialManager.IsTutorial)
					{
						yield return null;
					}
				}
			}

			// Binds the exploit handler again once the item panel is up.
			m_exploit_button.onClick = OnClickExploit;

			while (!m_next_mode) { yield return null; }                 // 次ボタンが押されてたら抜ける
			m_contents02.CloseDlialog();
		}

		// Lets DialogInsertionManager show any dialogs for this point and waits until none is
		// active before the flow is flagged as ended.
		SingletonBase<DialogInsertionManager>.Instance.EvalInsertion(InsertionPlaceDef.AFTER_NORMAL_QUEST, new InsertionDialogType[1]);
		while (SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive)
		{
			yield return null;
		}

		m_end = true;

		// The stored random values are cleared once the quest result is finished.
		SimUnitCommunicationManager.m_rts_random.Clear();
	}

	//-----------------------------------------
	// PvPリザルト
	IEnumerator StartPvP()
	{
		// The PvP panel needs m_pvp_result_data from the callback, so it opens only after the
		// report completes.
		RequestEndBattle();
		while( !m_is_connect_end )				{ yield return null; }					// 報酬もらう等完了するまで待機

		OpenPvPContents();

		SetResultBGM( IsWin() );

		yield return StartCoroutine( RequestTutorial_Lose() );

		while( !m_next_mode )					{ yield return null; }			// 次ボタンが押されてたら抜ける

		SingletonBase<DialogInsertionManager>.Instance.EvalInsertion(InsertionPlaceDef.AFTER_PVP, new InsertionDialogType[1]);
		while (SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive)
		{
			yield return null;
		}

		m_end = true;
	}

	//-----------------------------------------
	// GAリザルト
	IEnumerator StartGrandArena()
	{
		// Same order as the PvP flow: report, wait, open the panel, jingle, loss tutorial, Next,
		// insertion dialogs.
		RequestEndBattle();
		while( !m_is_connect_end )				{ yield return null; }					// 報酬もらう等完了するまで待機

		OpenGrandArenaContents();

		// The jingle follows the grand arena panel's own IsWin rather than this class's IsWin.
		SetResultBGM( m_ga_contents.IsWin );

		yield return StartCoroutine( RequestTutorial_Lose() );

		while( !m_next_mode )					{ yield return null; }			// 次ボタンが押されてたら抜ける

		SingletonBase<DialogInsertionManager>.Instance.EvalInsertion(InsertionPlaceDef.AFTER_GA, new InsertionDialogType[1]);
		while (SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive)
		{
			yield return null;
		}

		m_end = true;
	}

	//-----------------------------------------
	// ギルドチェーンリザルト
	IEnumerator StartGuildChainBattle()
	{
		// Only the user parameter snapshot is taken; this flow shows neither friend-shared quests
		// nor reward panels.
		CopyUserParam();
	
		yield return StartCoroutine( CreateContents01() );
		yield return null;
		m_contents01.ShowGuildChainContents();			// 演出はセットしただけだと動かないのでセットしてあげる
		m_contents01.SetScale();

		RequestEndBattle();
		while( !m_is_connect_end )				{ yield return null; }					// 報酬もらう等完了するまで待機

		// The result data comes from CallbackEndGuildChainBattle, which also clears the shared
		// quest result.
		m_contents01.SetGuildChainQuestResultData( m_guild_chain_result_data );

		yield return new WaitForSeconds(0.5f);

		SetResultBGM( IsWin() );

		RequestGetUserData();
		while(!m_is_connect_end)				{ yield return null; }

		yield return StartCoroutine( RequestTutorial_Lose() );

		SetResourceOverText();

		while( !m_next_mode )					{ yield return null; }			// 次ボタンが押されてたら抜ける

		SingletonBase<DialogInsertionManager>.Instance.EvalInsertion(InsertionPlaceDef.AFTER_NORMAL_QUEST, new InsertionDialogType[1]);
		while (SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive)
		{
			yield return null;
		}

		m_end = true;

		SimUnitCommunicationManager.m_rts_random.Clear();
	}

	//-----------------------------------------
	// GvGリザルト
	IEnumerator StartGvGBattle()
	{
		CopyUserParam();
	
		yield return StartCoroutine( CreateContents01() );
		yield return null;
		m_contents01.ShowGvGChainContents();			// 演出はセットしただけだと動かないのでセットしてあげる
		m_contents01.SetScale();

		RequestEndBattle();
		while( !m_is_connect_end )				{ yield return null; }					// 報酬もらう等完了するまで待機

		// m_gvg_got_point is computed in EndGvGChainBattle while the request is built. If the
		// battle was not reported it keeps its default of 0.
		int point = m_gvg_got_point;
		m_contents01.SetGvGChainResultData( point );

		yield return new WaitForSeconds(0.5f);

		SetResultBGM( IsWin() );

		RequestGetUserData();
		while(!m_is_connect_end)				{ yield return null; }

		// This flow ends right after the Next press, without loss tutorial, over-cap messages or
		// insertion dialogs.
		while( !m_next_mode )					{ yield return null; }			// 次ボタンが押されてたら抜ける

		m_end = true;
	}

	//-----------------------------------------
	// パラメータのコピー
	void CopyUserParam()
	{
		// SetResourceOverText later reads gold, food and their limits from this value.
		s_old_user_param = UserDataManager.Param;
	}

	//-----------------------------------------
	void CopyOldFriendShareQuest()
	{
		m_old_share_quests = GetFriendShareQuests();
	}

	//-----------------------------------------
	void SetNewFriendShareQuest()
	{
		var new_share_quests = GetFriendShareQuests_New();

		// The timeline post and the stored result use the same array of newly opened quests.
		ChatUtil.SubmitTimeLine_FriendShareQuest(new_share_quests);
		
		GameWork.s_btl_result_data.open_friend_share_quests = new_share_quests;
	}

	//-----------------------------------------
	SvQuestAllData[] GetFriendShareQuests_New()
	{
		var share_quests = GetFriendShareQuests();
		// With an empty snapshot every current quest counts as new.
		if( !m_old_share_quests.Any() )				{ return share_quests; }

		// Keeps current quests whose quest_id is absent from the snapshot; for example, old ids
		// {3, 7} and current ids {3, 7, 9} yield only quest 9.
		return share_quests.Where(new_q => { return !m_old_share_quests.Any(old_q => { return old_q.quest_id == new_q.quest_id; }); } ).ToArray();
	}

	//-----------------------------------------
	SvQuestAllData[] GetFriendShareQuests()
	{
		var userQuests = UserDataManager.Quests.Values;

		// A quest is kept only when its friend share is open, its base quest has is_rare equal to
		// 1, and the current user opened it.
		var ret = userQuests.Where( q => { return QuestUtil.IsFriendShareOpened(q.quest_id) && QuestUtil.GetBaseQuestByID(q.quest_id).is_rare == 1 && q.open_user_id == UserDataManager.UserID; } ).ToArray();

		return ret;
	}

	//-----------------------------------------
	void CopyItemData()
	{
		// Without an end-battle result there are no rewards to look up, so m_old_items keeps its
		// previous value.
		if (GameWork.s_btl_result_data.result_data == null)
		{
			return;															// 諦める
		}

		SvQuestRewardData[] svItems = GameWork.s_btl_result_data.result_data.rewards;

		if( svItems != null )
		{
			// A fresh dictionary is built on each call, and readers must check for a key before
			// using it.
			m_old_items = new Dictionary<int, SvItemData>();
			for( int i = 0; i < svItems.Length; i++ )
			{
				// 初めて所持するアイテムは ここでは取得できません
				SvItemData save_data = UserDataManager.GetItemData( svItems[i].reward_data.category, svItems[i].reward_data.id );
				if( save_data != null ) {
					m_old_items[ i ] = new SvItemData();
					m_old_items[ i ] = save_data;
				}
			}
		}
	}

	//-----------------------------------------
	public void OnClickNext(GameObject go)
	{
		SeManager.PlaySelect();
		Next();
	}
	
	//-----------------------------------------
	public void OnClickExploit(GameObject go)
	{
		SeManager.PlaySelect();
		OpenContentsExploit();
	}

	//-----------------------------------------
	public void Next()
	{
		// Only sets the flag; the running flow notices it on its next frame.
		m_next_mode = true;
	}

	//-----------------------------------------
	IEnumerator CreateContents01()
	{
		// UIResult01
		GameObject obj = SceneManager.Instantiate( m_contents01_prefab ) as GameObject;
		// Placed under m_contents_root with unit scale and zero local position, so the panel sits
		// at the root's origin.
		m_contents01 = obj.GetComponent<UIResultLevel>();
		m_contents01.gameObject.transform.parent = m_contents_root.transform;
		m_contents01.gameObject.transform.localScale = Vector3.one;
		m_contents01.gameObject.transform.localPosition = Vector3.zero;
		m_contents01.gameObject.transform.localScale = Vector3.one;
		m_contents01.m_owner = this;
		m_contents01.Create();

		// The next button is bound only after this animation finishes, so Next cannot be pressed
		// while the panel is still opening.
		m_contents01.GetComponent<Animation>().Play();
		while( m_contents01.GetComponent<Animation>().isPlaying ) {
			yield return null;
		}

		m_contents01.SetDamageRate();

		m_next_button.onClick = OnClickNext;
	}
	
	//-----------------------------------------
	void DestroyContents01()
	{
		// Nothing later in the quest flow touches m_contents01 after this.
		GameObject.Destroy( m_contents01.gameObject );
	}

	//-----------------------------------------
	void CreateContents02()
	{
		// UIResult02
		GameObject obj = SceneManager.Instantiate( m_contents02_prefab ) as GameObject;
		m_contents02 = obj.GetComponent<UIResultItem>();
		// Parented to this object instead of m_contents_root, with unit scale and zero position.
		m_contents02.gameObject.transform.parent = this.transform;
		m_contents02.gameObject.transform.localScale = Vector3.one;
		m_contents02.gameObject.transform.localPosition = Vector3.zero;
		m_contents02.m_owner = this;
	}

	//-----------------------------------------
	public bool IsWin()
	{
		// A win counts only when the game param reports both a win and a finished quest battle.
		return m_game_param.IsWin() && m_game_param.IsQuestBattleEnd();
	}

	//-----------------------------------------
	void RequestEndBattle()
	{
		if (Title.s_btl_start_data != null)
		{
			// Tutorial battles started from the title report nothing and release the waiting flow
			// at once.
			m_is_connect_end = true;      // チュートリアル用バトルの場合は報告しない
		}
		else if (EditMain.s_btl_start_data != null)
		{
			EditMain.Instance.EndBattle();
			m_is_connect_end = true;      // 編成バトルの場合は報告しない
		}
		else if( BtlMain.GetBtlMain().m_is_battle_started ||
				( BtlMain.GetBtlMain().IsGABattle() && GameWork.s_btl_start_data != null && GameWork.s_btl_start_data.round > 0 ) )
		{
			// Reached when the battle actually started, or for a grand arena already past round 0;
			// only these battles are sent to the server.
			bool is_win = IsWin();
			bool is_pvp = GameWork.s_map_start_data.m_is_pvp_battle;
			bool is_ga = GameWork.s_map_start_data.m_is_ga_battle;
			bool is_guild_chain = GameWork.s_map_start_data.m_is_guild_chain_battle;
			bool is_gvg_chain = GameWork.s_map_start_data.m_is_gvg_chain_battle;

			int got_gold = m_result_data.m_got_resouce[ 0 ];
			int got_food = m_result_data.m_got_resouce[ 1 ];
			// Elapsed time is truncated to an int; for example, a limit of 180 and an m_timer of
			// 45.7 give 134.
			int battle_time = (int)( m_game_param.m_time_limit - m_game_param.m_timer );
			long[] user_ship_id = m_result_data.m_user_ship_id;							// 出撃したユーザー船ID
			float[] atk_pos_x = m_result_data.m_atk_pos_x;								// 攻撃した座標X
			float[] atk_pos_y = m_result_data.m_atk_pos_y;								// 攻撃した座標Y
			// Drop counts are sent as 0 on a loss.
			int item_num = is_win ? m_result_data.m_got_item_count : 0;					// ドロップしたアイテム数
			int sp_item_num = is_win ? m_result_data.m_sp_item_count : 0;				// ドロップしたアイテム数

			long quest_battle_id = GameWork.s_map_start_data.m_quest_battle_id;

			GameWork.s_map_start_data.m_is_battle_cleared = is_win;

			// The battle-kind flags on s_map_start_data pick one end request, tested in this
			// order. Each request's callback sets m_is_connect_end.
			if( is_ga )
			{
				EndGABattle( quest_battle_id , got_gold , got_food , battle_time );
			}
			else
			if( is_pvp )
			{
				EndPvPBattle( quest_battle_id , is_win ? 1 : 0 , m_result_data.m_got_star_count , got_gold , got_food , battle_time );
			}
			else
			if( is_guild_chain )
			{
				EndGuildChainBattle( is_win ? 1 : 0 , battle_time );
			}
			else
			if( is_gvg_chain )
			{
				EndGvGChainBattle( is_win ? 1 : 0 , battle_time );
			}
			else
			{
				EndQuestBattle( quest_battle_id , is_win ? 1 : 0 , m_result_data.m_got_star_count , got_gold , got_food , user_ship_id , atk_pos_x , atk_pos_y , item_num , sp_item_num , battle_time );
			}
		}
		else
		{
			// Battles that never started are not reported, and the flow continues at once.
			m_is_connect_end = true;
		}

		// In test-result builds, dummy rewards and crews replace the stored result right after the
		// request is issued.
		if (BtlDef.TEST_RESULT) {
			SetDummyData();
		}
	}

	//-----------------------------------------
	void EndQuestBattle( long quest_battle_id , int is_success , int point , int gold , int food , long[] user_ship_id , float[] atk_pos_x , float[] atk_pos_y , int item_num , int sp_item_num , int battle_time )
	{
		// Fleet battles send saved ship and hero states instead of the resource, drop and defeat
		// lists.
		if (QuestUtil.GetBaseQuestByID(QuestUtil.GetLastQuestId()).type == 9)									// 艦隊戦
		{
			string ship_after_status;
			string ship_facility_after_status;
			string hero_after_status;
			// States are saved unless the player gave up from the end menu without winning.
			bool save_status = !m_game_param.m_is_give_up_end_menu || is_success == 1;

			if( save_status )
			{
				// The player's ships keep the one-HP floor for mother ships; the enemy's ships
				// below do not.
				SaveSvExpeditionSaveShip( BtlMain.GetBtlMain().m_start_data.save_my_ship , BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.PLAYER).m_ship , true , false );
				SaveSvExpeditionSaveHero( BtlMain.GetBtlMain().m_start_data.save_my_hero , BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.PLAYER).m_hero , false , false );
			}
			// Strings are built from save_my_ship and save_my_hero even when nothing was saved
			// this time, so they carry whatever those dictionaries already held.
			GetShipFacilityString(BtlMain.GetBtlMain().m_start_data.save_my_ship,
								out ship_after_status ,
								out ship_facility_after_status);
			GetHeroString(BtlMain.GetBtlMain().m_start_data.save_my_hero,
								out hero_after_status);

			string enemy_ship_after_status;
			string enemy_ship_facility_after_status;
			string enemy_hero_after_status;
			// After a win, the enemy state is sent as empty strings.
			if (is_success == 1)
			{
				enemy_ship_after_status = string.Empty;
				enemy_ship_facility_after_status = string.Empty;
				enemy_hero_after_status = string.Empty;
			}
			else
			{
				if( save_status )
				{
					SaveSvExpeditionSaveShip( BtlMain.GetBtlMain().m_start_data.save_enemy_ship , BtlMain.GetBtlMain().m_player[ 1 ].m_ship , false , false );
					SaveSvExpeditionSaveHero( BtlMain.GetBtlMain().m_start_data.save_enemy_hero , BtlMain.GetBtlMain().m_player[ 1 ].m_hero , false , false );
				}
				GetShipFacilityString(BtlMain.GetBtlMain().m_start_data.save_enemy_ship,
								out enemy_ship_after_status,
								out enemy_ship_facility_after_status);
				GetHeroString(BtlMain.GetBtlMain().m_start_data.save_enemy_hero,
								out enemy_hero_after_status);
			}

			m_Connector.Request( GameEndExpeditionBattleRequest.Create( quest_battle_id , is_success , point ,
								ship_after_status , ship_facility_after_status , hero_after_status ,
								enemy_ship_after_status , enemy_ship_facility_after_status , enemy_hero_after_status ) ,
								CallbackEndExpeditionBattle , false , true , null , null );
		}
		else
		{
			string cheat_data = string.Empty ;
			string damage_data = string.Empty ;
			string fightingpower_data = string.Empty ;
			// The three diagnostic strings are filled only when the quest flag is enabled;
			// otherwise empty strings are sent.
			if( GameFunction.IsEnabled( GameFunction.EnableType.SEND_CHEAT_DATA_QUEST ) )
			{
				cheat_data = GetResultObjectParamString( true ) ;
				damage_data = GetResultDamageString() ;
				fightingpower_data = GetResultFightingPowerString() ;
			}

			// Array fields are flattened with GetUnderScoreString before sending.
			m_Connector.Request( GameEndQuestBattleRequest.Create( quest_battle_id , is_success , point , gold , food ,
								m_Connector.GetUnderScoreString( user_ship_id ) ,
								m_Connector.GetUnderScoreString( atk_pos_x ) ,
								m_Connector.GetUnderScoreString( atk_pos_y ) ,
								m_Connector.GetUnderScoreString( m_game_param.m_defeat_ship_id.ToArray() ) ,
								m_Connector.GetUnderScoreString( m_game_param.m_defeat_ship_lv.ToArray() ) ,
								m_Connector.GetUnderScoreString( m_game_param.m_defeat_hero_id.ToArray() ) ,
								m_Connector.GetUnderScoreString( m_game_param.m_defeat_hero_lv.ToArray() ) ,
								item_num , sp_item_num , battle_time , cheat_data , damage_data , fightingpower_data ) ,
								CallbackEndQuestBattle , false , true , null , null );
		}
    }

	/** 艦船情報を保存する */
	public static void SaveSvExpeditionSaveShip(Dictionary<long, SvSaveShip> ships_org, Ship[] ships, bool mother_suvive, bool all_recover=false)
	{
		// Each ship becomes one SvSaveShip stored under its user ship id, overwriting any earlier
		// entry for the same ship.
		foreach( var ship_org in ships )
		{
			var svship = new SvSaveShip();

			// 港艦、艦で分ける
			int basic_num = 0, add_num = 0;
			// The first pass only counts, so both HP arrays can be sized exactly.
			foreach( var obj in ship_org.GetShipObject() )
			{
				if( obj.IsBasicFacility )
				{
					basic_num++;
				}
				else
				{
					add_num++;
				}
			}
			svship.user_ship_id = ship_org.m_ship_all_data.key;
			svship.basic_facility_hp = new int[ basic_num ];
			svship.add_facility_hp = new int[ add_num ];

			int basic_num2 = 0, add_num2 = 0;
			int total_hp=0;
			// The second pass fills them in the same object order; for example, objects basic 30,
			// extra 5, basic 0 give basic [30, 0] and add [5].
			foreach( var obj in ship_org.GetShipObject() )
			{
				if( obj.IsBasicFacility )
				{
					if( all_recover )
					{
						svship.basic_facility_hp[ basic_num2++ ] = (int)obj.GetMaxHP();   // 施設HPは全てMaxに
					}
					else
					{
						svship.basic_facility_hp[ basic_num2++ ] = (int)obj.GetHP();				// 施設HP
					}
				}
				else
				{
					if( all_recover )
					{
						svship.add_facility_hp[ add_num2++ ] = (int)obj.GetMaxHP();       // 艦は全てMaxに
					}
					else
					{
						svship.add_facility_hp[ add_num2++ ] = (int)obj.GetHP();					// 艦HP
					}
				}
				// The total uses current HP even when all_recover stores max HP, so the check
				// below still sees a ship that is wiped out.
				total_hp += (int)obj.GetHP();
			}

			// A mother-type ship whose objects all read 0 HP keeps 1 HP on its first basic
			// facility when mother_suvive is set.
			if( mother_suvive )
			{
				var cl_ship = DataTableManager.GetData<ClShipData>( ship_org.m_ship_id );
				if( total_hp == 0 && cl_ship.ship_type == BTL_SHIP_TYPE.MOTHER )
				{
					svship.basic_facility_hp[ 0 ] = 1;									// 母艦所属でＨＰが０になっている艦は最低１残す
				}
			}

			ships_org[ svship.user_ship_id ] = svship;
		}
	}

	/** 艦船情報文字列を作成する */
	void GetShipFacilityString( Dictionary<long, SvSaveShip> ships_org, out string basic, out string add )
	{
		// Each ship adds its id and element count followed by that many HP values, and ships are
		// joined with _, so the count tells a reader where one ship ends. For example, ship 101
		// with basic [30, 0] then ship 102 with none gives 101_2_30_0_102_0.
		basic = string.Empty;
		add = string.Empty;

		foreach( SvSaveShip org in ships_org.Values )
		{
			if (basic != string.Empty) { basic += "_"; }		// _でセパレートすると_で終わったときに見れなくなるので
			if (add != string.Empty) { add += "_"; }			// _でセパレートすると_で終わったときに見れなくなるので

			basic += org.user_ship_id + "_" + org.basic_facility_hp.Length;		// 艦ID_要素数
			if (org.basic_facility_hp.Length > 0)
			{
				foreach (var basic_facility in org.basic_facility_hp)
				{
					basic += "_" + basic_facility;
				}
			}

			add += org.user_ship_id + "_" + org.add_facility_hp.Length;
			if (org.add_facility_hp.Length > 0)
			{
				foreach (var add_facility in org.add_facility_hp)
				{
					add += "_" + add_facility;
				}
			}
		}
	}

	//-----------------------------------------
	/** ヒーロー情報を保存する */
	public static void SaveSvExpeditionSaveHero( Dictionary<long, SvSaveHero> heroes_org , CharaHero[] heroes , bool is_fort , bool all_recover = false )
	{
		foreach( var hero in heroes )
		{
			// Only heroes of team 0 are saved, unless is_fort is set, in which case every hero is
			// saved.
			if (hero.m_team_idx == 0 || is_fort)				// 艦隊戦の時は自分のみ。拠点戦は全部（というかこっちしかパラメータは戻していない）
			{
				var svhero = new SvSaveHero();

				svhero.user_hero_id = hero.m_user_hero_id;

				if( all_recover )
				{
					svhero.hp = 1000;
				}
				else
				{
					// HP is stored per mille of max HP; for example, 37 of 120 gives 308.
					svhero.hp = (int)( hero.m_param.hp * 1000 / hero.m_param.max_hp );
				}

				// Truncation can turn a small remaining HP into 0, for example 1 of 2000. Such a
				// hero is stored with 1 so that it is not recorded as down.
				if( svhero.hp == 0 && hero.m_param.hp > 0 )		{ svhero.hp = 1; }		// HPが最低1残ってたら最低1残すよ
				// Timers are stored in thousandths; for example, 2.5 becomes 2500.
				svhero.skill = (int)( hero.m_skill_controller.m_skill_timer * 1000.0f );
				svhero.skill_wait = (int)( hero.m_skill_controller.m_wait_timer * 1000.0f );

				heroes_org[ svhero.user_hero_id ] = svhero;
			}
		}
	}

	/** ヒーロー情報文字列を作成する */
	void GetHeroString( Dictionary<long, SvSaveHero> heroes_org , out string hero_str )
	{
		hero_str = string.Empty;

		foreach( SvSaveHero org in heroes_org.Values )
		{
			if (hero_str != string.Empty) { hero_str += "_"; }		// _でセパレートすると_で終わったときに見れなくなるので

			// Each hero adds id_hp_skill_wait, and heroes are joined with _; for example, two
			// heroes give 11_308_2500_0_12_1000_0_0.
			hero_str += org.user_hero_id + "_" + org.hp + "_" + org.skill + "_" + org.skill_wait;	// _でセパレートすると_で終わったときに見れなくなるので
		}
	}

	//-----------------------------------------
	void CallbackEndQuestBattle( bool success , ServerWebResponse response )
	{
		if( success )
		{
			// A success with a different response type still sets the return flag and releases the
			// flow, only without storing results.
			GameEndQuestBattleResponse resp = response as GameEndQuestBattleResponse;
			if( resp != null ) {
				GameWork.s_btl_result_data.result_data = resp.result;
				GameWork.s_btl_result_data.user_data = resp.user_data;

				// Kept for the result panels to read after the flow resumes.
				m_sv_levelup_data = resp.levelup;
			}
			GameWork.s_map_start_data.m_is_battle_return = true;		// 出撃先へ戻るかのフラグを立てる

			m_is_connect_end = true;

			GoAnalytics.TrackEvent( "GAMEPLAY" , new object[]{ new Dictionary<string , object>(){ { "category" , "QUEST_COMPLETE" } , { "value" , QuestUtil.GetLastQuestId() } } } );
		}
    }

	//-----------------------------------------
	void CallbackEndExpeditionBattle( bool success , ServerWebResponse response )
	{
		if( success )
		{
			GameEndExpeditionBattleResponse resp = response as GameEndExpeditionBattleResponse;
			// Stores the fleet battle result where the reward checks of the quest flow read it.
			GameWork.s_btl_result_data.result_data = resp.result;
			GameWork.s_map_start_data.m_is_battle_return = true;		// 出撃先へ戻るかのフラグを立てる
			m_is_connect_end = true;

			GoAnalytics.TrackEvent( "GAMEPLAY" , new object[]{ new Dictionary<string , object>(){ { "category" , "Bloodline" } ,{ "value" , QuestUtil.GetLastQuestId() } } } );
		}
	}

	/** テスト用リザルトダミーデータを設定 */
	private void SetDummyData()
	{
		// Builds 20 rewards whose category and count equal their index, and 10 empty crews, so
		// both the reward and crew branches of the quest flow run.
		int len = 20;

		if (GameWork.s_btl_result_data.result_data == null)
		{
			GameWork.s_btl_result_data.result_data = new SvQuestResultData();
		}
		GameWork.s_btl_result_data.result_data.rewards = new SvQuestRewardData[len];
		for (var i = 0; i < len; i++)
		{
			GameWork.s_btl_result_data.result_data.rewards[i] = new SvQuestRewardData();
			GameWork.s_btl_result_data.result_data.rewards[i].reward_data = new SvItemData();
			GameWork.s_btl_result_data.result_data.rewards[i].reward_data.category = i;
			GameWork.s_btl_result_data.result_data.rewards[i].reward_data.id = 1;
			GameWork.s_btl_result_data.result_data.rewards[i].reward_data.num = i;
		}
		GameWork.s_btl_result_data.result_data.crews = new SvQuestRewardCrewData[10];
		for (var i = 0; i < GameWork.s_btl_result_data.result_data.crews.Length; i++)
		{
			GameWork.s_btl_result_data.result_data.crews[i] = new SvQuestRewardCrewData();
		}
	}

	//-----------------------------------------
	void EndPvPBattle( long quest_battle_id , int is_success , int point , int gold , int food , int battle_time )
	{
		// With no common URL nothing is sent, and m_is_connect_end is left as it was.
		if( NetworkContext.commonURL == string.Empty )				{ return; }			// コネクトできない時は抜ける

        string cheat_data = string.Empty ;
		string damage_data = string.Empty ;
		string fightingpower_data = string.Empty ;
        if( GameFunction.IsEnabled( GameFunction.EnableType.SEND_CHEAT_DATA_PVP ) )
		{
	        cheat_data = GetResultObjectParamString( true ) ;
			damage_data = GetResultDamageString() ;
			fightingpower_data = GetResultFightingPowerString() ;
        }

		// The request also carries the replay command string built from this battle.
		m_Connector.Request( GameEndPvPBattleRequest.Create( quest_battle_id , is_success , point , gold , food , battle_time ,
							BtlMain.GetBtlMain().m_replay_controller.CreateReplayCommandString() ,
							m_Connector.GetUnderScoreString( m_game_param.m_defeat_ship_id.ToArray() ) ,
							m_Connector.GetUnderScoreString( m_game_param.m_defeat_ship_lv.ToArray() ) ,
							m_Connector.GetUnderScoreString( m_game_param.m_defeat_hero_id.ToArray() ) ,
							m_Connector.GetUnderScoreString( m_game_param.m_defeat_hero_lv.ToArray() ) ,
							cheat_data , damage_data , fightingpower_data ) ,
							CallbackEndPvPBattle , false , true , null , null );
	}

	//-----------------------------------------
	void CallbackEndPvPBattle( bool success , ServerWebResponse response )
	{
		if( success )
		{
			// The rank and rank point returned here also overwrite the cached PvP league values
			// when that cache exists.
			GameEndPvPBattleResponse resp = (GameEndPvPBattleResponse)response;
			m_pvp_result_data = resp.result;

			if( UserDataManager.LeaguePvP != null )
			{
				UserDataManager.LeaguePvP.rank = m_pvp_result_data.my_rank;
				UserDataManager.LeaguePvP.point = m_pvp_result_data.my_rank_point;
			}

			m_sv_levelup_data = resp.levelup;
			GameWork.s_map_start_data.m_is_battle_return = true;						// 出撃先へ戻るかのフラグを立てる
			m_is_connect_end = true;

			GoAnalytics.TrackEvent( "Player_Level" , new object[]{ new Dictionary<string , object>() { { "category" , "PVP" } , { "value" , UserDataManager.Param.level } } } );
		}
	}

	//-----------------------------------------
	void EndGABattle( long quest_battle_id , int gold , int food , int battle_time )
	{
		if( NetworkContext.commonURL == string.Empty )				{ return; }			// コネクトできない時は抜ける

        string cheat_data = string.Empty ;
		string damage_data = string.Empty ;
		string fightingpower_data = string.Empty ;
        if( GameFunction.IsEnabled( GameFunction.EnableType.SEND_CHEAT_DATA_GA ) )
		{
	        // Grand arena diagnostics come from values kept on s_btl_start_data, and only the
	        // object parameters are encrypted.
	        cheat_data = ServerParamsUtil.Encrypt(GameWork.s_btl_start_data.ga_object_param.ToString(), true);
			damage_data = GameWork.s_btl_start_data.ga_damage.ToString() ;
			fightingpower_data = GameWork.s_btl_start_data.ga_fighting_power.ToString() ;
        }

		BtlStartData btl_start_data = GameWork.s_btl_start_data ;

		// The first three ga_win entries are sent as separate fields, and the replay frame arrays
		// are flattened with underscores.
		m_Connector.Request( GameEndGABattleRequest.Create( quest_battle_id ,
							btl_start_data.ga_win[ 0 ] , btl_start_data.ga_win[ 1 ] , btl_start_data.ga_win[ 2 ] ,
							gold , food , battle_time ,
							m_Connector.GetUnderScoreString( btl_start_data.replay_start_frame ) ,
							m_Connector.GetUnderScoreString( btl_start_data.replay_end_frame ) ,
							cheat_data , damage_data , fightingpower_data ) ,
							CallbackEndGABattle , false , true , null , null );
	}

	//-----------------------------------------
	void CallbackEndGABattle( bool success , ServerWebResponse response )
	{
		if( success )
		{
			GameEndGABattleResponse resp = (GameEndGABattleResponse)response;
			// As with PvP, the returned rank and point update the cached grand arena league values
			// when present.
			m_ga_result_data = resp.result;

			if( UserDataManager.LeagueGA != null )
			{
				UserDataManager.LeagueGA.rank = m_ga_result_data.my_rank;
				UserDataManager.LeagueGA.point = m_ga_result_data.my_rank_point;
			}

			GameWork.s_map_start_data.m_is_battle_return = true;						// 出撃先へ戻るかのフラグを立てる
			m_is_connect_end = true;
		}
	}

	//-----------------------------------------
	void EndGuildChainBattle( int is_success , int battle_time )
	{
		if( NetworkContext.commonURL == string.Empty )				{ return; }			// コネクトできない時は抜ける

		string cheat_data = string.Empty ;
		string damage_data = string.Empty ;
		string fightingpower_data = string.Empty ;
        if( GameFunction.IsEnabled( GameFunction.EnableType.SEND_CHEAT_DATA_QUEST ) )
		{
	        cheat_data = GetResultObjectParamString( true ) ;
			damage_data = GetResultDamageString() ;
			fightingpower_data = GetResultFightingPowerString() ;
        }

		// Both sides' states are saved without the mother-ship floor, but only the enemy's strings
		// are sent.
		SaveSvExpeditionSaveShip( BtlMain.GetBtlMain().m_start_data.save_my_ship , BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.PLAYER).m_ship  , false );
		SaveSvExpeditionSaveHero( BtlMain.GetBtlMain().m_start_data.save_my_hero , BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.PLAYER).m_hero , false );
		SaveSvExpeditionSaveShip( BtlMain.GetBtlMain().m_start_data.save_enemy_ship , BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.ENEMY).m_ship , false );
		SaveSvExpeditionSaveHero( BtlMain.GetBtlMain().m_start_data.save_enemy_hero , BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.ENEMY).m_hero , false );
		// 何戦目かはstartで渡した物を渡すので省略
		string ship_after_status;
		string ship_facility_after_status;
		string heroAfterStatus;
		GetShipFacilityString(BtlMain.GetBtlMain().m_start_data.save_enemy_ship, out ship_after_status, out ship_facility_after_status);
		GetHeroString( BtlMain.GetBtlMain().m_start_data.save_enemy_hero , out heroAfterStatus );

		// Guild errors go to Guild.GuildErrorHandler instead of the default handling.
		m_Connector.Request( GameGuildChainEndQuestBattleRequest.Create( QuestUtil.GetLastQuestId() , UserDataManager.GuildID ,
							GameWork.s_btl_start_data.guild_chain_attack_id , is_success ,
							ship_after_status , ship_facility_after_status , heroAfterStatus , battle_time ,
							cheat_data , damage_data , fightingpower_data ) ,
							CallbackEndGuildChainBattle , false , true , Guild.GuildErrorHandler , null );
	}

	//-----------------------------------------
	void CallbackEndGuildChainBattle( bool success , ServerWebResponse response )
	{
		if( success )
		{
			GameGuildChainEndQuestBattleResponse resp = response as GameGuildChainEndQuestBattleResponse;
			m_guild_chain_result_data = resp.result;

			// Clearing the shared quest result makes later reward checks such as ExistRewardItem
			// and CopyItemData find nothing.
			GameWork.s_btl_result_data.result_data = null;

			GameWork.s_map_start_data.m_is_battle_return = true;						// 出撃先へ戻るかのフラグを立てる
			m_is_connect_end = true;
		}
	}

	//-----------------------------------------
	private int m_gvg_got_point;

	/// <summary>
	/// Stores the collected treasure count in m_gvg_got_point before the request is sent, so the
	/// GvG flow can show it once the callback releases it.
	/// </summary>
	void EndGvGChainBattle( int is_success , int battle_time )
	{
		if( NetworkContext.commonURL == string.Empty )				{ return; }			// コネクトできない時は抜ける

		string cheat_data = string.Empty ;
		string damage_data = string.Empty ;
		string fightingpower_data = string.Empty ;

		// おたから回収数
		int got_point = 0;

		// Counts enemy objects that are treasure-recovery objects and no longer alive.
		foreach( var ship in BtlMain.GetBtlMain().GetBtlPlayer( PLAYER_TYPE.ENEMY ).m_ship )		// 回収数を計算している
		{
			foreach( var obj in ship.GetShipObject() )
			{
				if( obj.m_cl_ship_obj_data.recover_data == RECOVER_DATA.GVG_TREASURE_RECOVER &&		// 回収物資であり
					!obj.IsLive() )																	// 死んでいれば
				{
					got_point++;
				}
			}
		}

		// Subtracts the count handed over at battle start; for example, 5 destroyed treasures with
		// gvg_box_got of 2 send 3.
		m_gvg_got_point = got_point - BtlMain.GetBtlMain().m_start_data.gvg_box_got;					// 戦闘開始で渡す回収数を引いて帰す

        if( GameFunction.IsEnabled( GameFunction.EnableType.SEND_CHEAT_DATA_QUEST ) )
		{
	        cheat_data = GetResultObjectParamString( true ) ;
			damage_data = GetResultDamageString() ;
			fightingpower_data = GetResultFightingPowerString() ;
        }

		SaveSvExpeditionSaveShip( BtlMain.GetBtlMain().m_start_data.save_my_ship , BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.PLAYER).m_ship  , false  );
		SaveSvExpeditionSaveHero( BtlMain.GetBtlMain().m_start_data.save_my_hero , BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.PLAYER).m_hero , false  );
		SaveSvExpeditionSaveShip( BtlMain.GetBtlMain().m_start_data.save_enemy_ship , BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.ENEMY).m_ship , false );
		SaveSvExpeditionSaveHero( BtlMain.GetBtlMain().m_start_data.save_enemy_hero , BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.ENEMY).m_hero , false );
		// 何戦目かはstartで渡した物を渡すので省略
		string ship_after_status;
		string ship_facility_after_status;
		string heroAfterStatus;
		GetShipFacilityString(BtlMain.GetBtlMain().m_start_data.save_enemy_ship, out ship_after_status, out ship_facility_after_status);
		GetHeroString( BtlMain.GetBtlMain().m_start_data.save_enemy_hero , out heroAfterStatus );

		// Besides the enemy state, the request carries the treasure count and the replay command
		// string.
		m_Connector.Request( GameGvgEndBattleRequest.Create( GameWork.s_map_start_data.m_gvg_location ,
							GameWork.s_btl_start_data.gvg_chain_attack_id , is_success ,
							ship_after_status , ship_facility_after_status , heroAfterStatus , battle_time ,
							cheat_data , damage_data , fightingpower_data , m_gvg_got_point ,
							BtlMain.GetBtlMain().m_replay_controller.CreateReplayCommandString() ) ,
							CallbackEndGvGChainBattle , false , true , Guild.GuildErrorHandler , null );
	}

	//-----------------------------------------
	void CallbackEndGvGChainBattle( bool success , ServerWebResponse response )
	{
		if( success )
		{
			GameGvgEndBattleResponse resp = response as GameGvgEndBattleResponse;
			m_gvg_result_data = resp.result;

			GameWork.s_btl_result_data.result_data = null;

			// Unlike the other end callbacks, this one sets m_is_battle_return to false.
			GameWork.s_map_start_data.m_is_battle_return = false;						// 出撃先へ戻る準備
			m_is_connect_end = true;
		}
	}

	//-----------------------------------------
	void RequestGetUserData()
	{
		// Cleared first because the report before this call already set it to true.
		m_is_connect_end = false;

		if( Title.s_btl_start_data != null )
		{
			m_is_connect_end = true;													// チュートリアルは報告しない
		}
		else
		if( EditMain.s_btl_start_data != null )
		{
			EditMain.Instance.EndBattle();
			m_is_connect_end = true;													// 艦隊演習も無し
		}
		else if(BtlMain.GetBtlMain().m_is_battle_started)
		{
			if(NetworkContext.commonURL == string.Empty)
			{
				// Returns with m_is_connect_end still false.
				return;																		// コネクトできない時は抜ける
			}
			// The refreshed user data is applied in CallbackUserData, which also sets the server
			// time.
			m_Connector.Request(GameGetUserDataRequest.Create(), CallbackUserData, true, true, null, null);
		}
		else
		{
			m_is_connect_end = true;
		}
	}

	//-----------------------------------------
	void CallbackUserData(bool success, ServerWebResponse response)
	{
		if(success)
		{
			GameGetUserDataResponse resp = response as GameGetUserDataResponse;

			// Replaces the cached user and guild data, which GetFriendShareQuests then reads
			// through UserDataManager.
			UserDataManager.SetUserData(resp.user_data, true);
			UserDataManager.SetUserGuildData(resp.user_guild_data);

			GameFunction.SetGameFunctionData( resp.functions ) ;

			TimeManager.ServerTime = resp.server_time;			// サーバー時刻をセットしておく

			m_is_connect_end = true;
		}
	}

	//-----------------------------------------
	bool ExistRewardItem()
	{
		if (GameWork.s_btl_result_data.result_data == null)
		{
			return false;
		}

		SvQuestRewardData[] svItems = GameWork.s_btl_result_data.result_data.rewards;

		if (svItems != null)
		{
			for (int i = 0; i < svItems.Length; i++)
			{
				// Looks up the item table by the reward's category; the first reward whose
				// result_item_type is not OTHER answers true.
				var item = DataTableManager.GetData<ClItemData>(svItems[i].reward_data.category);
				if (item.result_item_type != RESULT_ITEM_TYPE.OTHER)
				{
					return true;
				}
			}
		}

		return false;
	}

	//-----------------------------------------
	bool ExistDropCrew()
	{
		if (GameWork.s_btl_result_data.result_data == null)
		{
			return false;
		}

		// True when the end response listed at least one crew, whatever its contents.
		if (GameWork.s_btl_result_data.result_data.crews != null && GameWork.s_btl_result_data.result_data.crews.Length > 0 )
		{
			return true;
		}

		return false;
	}

	//-----------------------------------------
	void SetResultBGM( bool is_win )
	{
		// Stops current sound effects so the jingle is not mixed with them.
		SeManager.StopSE();

		if (is_win)
		{
			SeManager.PlayJingle("ME_01", true);
		}
		else
		{
			SeManager.PlayJingle("ME_02", true);
		}
	}

	//-----------------------------------------
	void OpenPvPContents()
	{
		GameObject obj = SceneManager.Instantiate( m_pvp_contents_prefab ) as GameObject;
		m_pvp_contents = obj.GetComponent<UIResultPvP>();
		m_pvp_contents.transform.parent = m_contents_root.transform;
		m_pvp_contents.transform.localScale = Vector3.one;
		m_pvp_contents.transform.localPosition = Vector3.zero;
		m_pvp_contents.transform.localScale = Vector3.one;
		// The panel receives this object, the shared connector, the server result and the opponent
		// parameters from the battle start data.
		m_pvp_contents.Open( this , m_Connector , m_pvp_result_data , GameWork.s_btl_start_data.pvp_oponent_param );

		m_next_button.onClick = OnClickNext;
	}

	//-----------------------------------------
	void OpenGrandArenaContents()
	{
		GameObject obj = SceneManager.Instantiate( m_ga_contents_prefab ) as GameObject;
		m_ga_contents = obj.GetComponent<UIResultGrandArena>();
		m_ga_contents.transform.parent = m_contents_root.transform;
		m_ga_contents.transform.localScale = Vector3.one;
		m_ga_contents.transform.localPosition = Vector3.zero;
		m_ga_contents.transform.localScale = Vector3.one;
		// The grand arena panel gets only the server result; its IsWin then drives the jingle.
		m_ga_contents.Open( m_ga_result_data );

		m_next_button.onClick = OnClickNext;
	}

	//-----------------------------------------
	void SetResourceOverText()
	{
		int got_gold = m_result_data.m_got_resouce[ 0 ];
		int got_food = m_result_data.m_got_resouce[ 1 ];

		// Adds this battle's gains to the earlier snapshot; for example, gold 900 with a max of
		// 1000 plus 150 gained gives 1050, which shows the gold message.
		int new_gold = s_old_user_param.gold + got_gold;
		int new_food = s_old_user_param.food + got_food;
		
		// 上限以降獲得してたらエラー表示
		if( new_gold > s_old_user_param.gold_max || new_food > s_old_user_param.food_max )
		{
			if( new_gold > s_old_user_param.gold_max )
			{
				SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get( "LANDMARK_ERROR_NO_MORE_COLLECT_GOLD" ) );
			}
			if( new_food > s_old_user_param.food_max )
			{
				SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get( "LANDMARK_ERROR_NO_MORE_COLLECT_FOOD" ) );
			}
		}
	}

	//-----------------------------------------
	void OpenContentsExploit()
	{
		// Opens a fresh exploit panel built from the current game param on every click.
		m_contents_exploit = UIResultExploit.CreateAndOpen( m_game_param );
	}

	IEnumerator RequestTutorial_Lose()
    {

	    //-----------------------------------------
        // 敗北チュートリアル
        //-----------------------------------------
		if (!IsWin() && !BtlMain.GetBtlMain().m_game_param.m_clicked_btl_end_btn)
        {
            // Runs only after a loss that did not come from the battle end button, and waits until
            // the tutorial finishes.
            TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.RTS_Lose);
            while (TutorialManager.IsTutorial)
            {
                yield return null;
            }
        }
    }

	//-----------------------------------------
	//	艦隊戦後の状態を文字列にまとめる
	//-----------------------------------------
	public static string GetResultObjectParamString( bool encrypt = true )
	{
		string param_string = string.Empty;
		
		// Players are separated by commas; within a player, hero data comes first, then ^, then
		// ship data.
		for( int i = 0 ; i < BtlDef.PLAYER_MAX ; i ++ )
		{
			BtlPlayer player = BtlMain.GetBtlMain().GetBtlPlayer(i);
			if( i != 0 )			{ param_string += "," ; }
			
			// 艦隊のパラメータ出力
			for( int j = 0 ; j < player.m_hero.Length ; j ++ )
			{
				CharaHero hero = player.m_hero[ j ];
				if( hero != null )
				{
					if( j != 0 )	{ param_string += "_"; }
					// Player 0 is identified by user hero id, other players by personal_id; each
					// hero adds hp, atk, cannon skill and cannon interval.
					if( i == 0 )
					{
						param_string += hero.m_user_hero_id;
					}
					else
					{
						param_string += hero.m_sv_hero_data.personal_id;
					}
					param_string += "_";
					param_string += hero.m_user_hero_data.hp;
					param_string += "_";
					param_string += hero.m_user_hero_data.atk;
					param_string += "_";
					param_string += hero.m_user_hero_data.cannon_skill;
					param_string += "_";
					param_string += hero.m_user_hero_data.cannon_interval;
				}
			}
			
			param_string += "^";
			
			for( int j = 0 ; j < player.m_ship.Length ; j ++ )
			{
				Ship ship = player.m_ship[ j ];
				// Each ship adds key_level#, then the hp_atk pairs of its base objects, #, and its
				// object entries, #.
				param_string += ship.m_ship_all_data.key ;
				param_string += "_" ;
				param_string += ship.m_ship_all_data.level ;
				param_string += "#" ;
				
				int offset = 0 ;
				foreach( int id in ship.m_cl_level_data.base_obj )
				{
					// Only base object ids above zero that have level data at the ship's level are
					// written.
					if( id > 0 )
					{
						SvShipObjectLevelData data = BaseDataManager.GetSvShipObjectLevelData( id , ship.m_ship_all_data.level ) ;
						if( data != null )
						{
							if( offset != 0 )
							{
								param_string += "_" ;
							}
							param_string += data.hp ;
							param_string += "_" ;
							param_string += data.atk ;
							offset ++ ;
						}
					}
				}
				param_string += "#" ;
				
				// Each owned object adds its user object id followed by its level fields.
				for( int k = 0 ; k < ship.m_ship_all_data.objdata.Length ; k ++ )
				{
					SvShipObjectOne data = ship.m_ship_all_data.objdata[ k ] ;
					if( k != 0 )
					{
						param_string += "_" ;
					}
					param_string += data.user_ship_obj_id ;
					param_string += "_" ;
					param_string += data.level ;
					param_string += "_" ;
					param_string += data.level ;
					param_string += "_" ;
					param_string += data.level ;
				}
				param_string += "#" ;
			}
		}

		// Encrypted by default; callers pass false for the plain string.
		if( encrypt )
		{
			param_string = ServerParamsUtil.Encrypt( param_string, true );
		}

		return param_string;
	}

	//-----------------------------------------
	//	艦隊戦与ダメージ合計を文字列にまとめる
	//-----------------------------------------
	public static string GetResultDamageString()
	{
		string param_string = string.Empty;
		
		for( int player_idx = 0 ; player_idx < BtlDef.PLAYER_MAX ; player_idx ++ )
		{
			BtlPlayer player = BtlMain.GetBtlMain().GetBtlPlayer(player_idx);
			// A comma precedes every player after the first, matching GetResultObjectParamString.
			if( player_idx != 0 || player_idx != 0 )			{ param_string += ","; }
			
			for( int i = 0 ; i < player.m_hero.Length ; i ++ )
			{
				if( i != 0 )	{ param_string += "_"; }
				// The damage tables are indexed by player, then by hero or ship slot, so each row
				// must be at least as long as that player's hero and ship arrays.
				param_string += GameWork.s_btl_start_data.total_hero_attack_damage[ player_idx ][ i ].ToString();
			}
			
			param_string += "^";
			
			for( int i = 0 ; i < player.m_ship.Length ; i ++ )
			{
				if( i != 0 )	{ param_string += "_"; }
				param_string += GameWork.s_btl_start_data.total_ship_attack_damage[ player_idx ][ i ].ToString();
			}
		}

		return param_string;
	}

	//-----------------------------------------
	//	艦隊戦戦力値を文字列にまとめる
	//-----------------------------------------
	public static string GetResultFightingPowerString()
	{
		string param_string = string.Empty;
		
		for( int i = 0 ; i < BtlDef.PLAYER_MAX ; i ++ )
		{
			// 戦闘中計算と大きな違いがあると不正送信と疑われるので出撃時に値を保持してもろえないか・・・
			int fightingpower = BtlMain.GetBtlMain().GetBtlPlayer( (PLAYER_TYPE)i ).GetFightingPower();
			if( i != 0 )			{ param_string += "_" ; }
			param_string += fightingpower.ToString() ;
		}

		return param_string;
	}
}
