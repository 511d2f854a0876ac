using System;
using System.Collections.Generic;
using UnityEngine;
using WebCommon;

/// <summary>
/// マップ非同期処理クラス
/// Utilityでは無くSingletonにした
/// データ処理をくっつけるのが借りるときのポリシーと相談したい
/// </summary>
public class MapCommunication : SingletonBase<MapCommunication>
{
    /// <summary>
    /// Achievement ID whose entry is looked for in the user achievement list.
    /// </summary>
    private const int HARD_MODE_ACHIEVEMENT = 32; // ハードモード開始実績
    public MapMain m_map_main;
    public MapBase m_map_func;
    private int m_treasure_num;
    private int m_chain_battle_round;
    private int m_skip_count;

    // 通信用
    private ConnectBase m_Connector = new ConnectBase();

    public bool IsConnecting()
	{
		return m_Connector.IsConnecting;
	}
    
    /// <summary>
    /// SingletonBase
    /// </summary>
	protected override void OnSingletonDestroy()
	{
        // A request still in flight is aborted before the connector is dropped, so its callback
        // does not fire on a torn-down map.
        if(m_Connector != null && m_Connector.IsConnecting)
        {
            m_Connector.Abort();
        }
		m_Connector = null;

        BtlStart.Abort();
    }
    
    /// <summary>
    /// エリア開放（通信）
    /// </summary>
    /// <param name="area">エリアＩＤ</param>
    public void OpenArea(int area, System.Action<bool, ServerWebResponse> callback = null)
    {
        if (callback == null)
        {
            callback = CallbackGameOpenAreaRequest;
        }

        // 何もない場合に通信を飛ばす
        if (UserDataManager.Areas.ContainsKey(area) == false)
        {
            m_Connector.Request(
                GameOpenAreaRequest.Create(area),
                callback, false, true
            );
        }
        else
        {
            callback.Invoke(true, null);
        }
    }
	
	/// <summary>
    /// ハードモードをクライアント側で内部的に延命する
    /// ローカルでエリア解放してサーバーにも投げとく
    /// 
    /// こんな処理になったのは、パーセントで飛ばすとストーリーボスを倒してない場合サーバーがイベントに飛ばされ
    /// ゲームが進まなくなるため
    /// </summary>
    public void OpenHardMode()
    {
		MapSeries series = DataTableManager.GetData<MapSeries>((int)MapSeriesIdDef.HARD);
		// Acts only when the first hard-mode area is enabled in base data and not yet open for
		// this user.
		if (BaseDataManager.GetMapEnable((int)series.GetIds()[0]) && UserDataManager.Areas.ContainsKey((int)series.GetIds()[0]) == false)
		{
            int need_mapid = (int)BaseDataManager.GetDefineData(DefineDataType.HARD_MODE_OPEN_AREA);
            if( need_mapid <= 0 )
            {
                // A missing or non-positive define value falls back to area 3.
                need_mapid = 3;
            }

			bool need_quest_clear = false;
			foreach (SvQuestAllData quest_all in UserDataManager.Quests.Values)
			{
				if (quest_all.is_cleared != 0)
				{
					SvQuestData quest_data = QuestUtil.GetBaseQuestByID(quest_all.quest_id);
					// A cleared quest in the required area with a nonzero cultivate_map_id is
					// enough to unlock.
					if (quest_data.area_id == need_mapid && quest_data.cultivate_map_id != 0)
					{
						need_quest_clear = true;
						break;
					}
				}
			}
			if (need_quest_clear)
			{
				// The area is marked open locally before the server replies, and the request has
				// no callback, so a server failure is not reflected locally.
				UserDataManager.Areas[(int)series.GetIds()[0]] = true;
                if(m_map_main.m_map_ui != null)
                {
                    m_map_main.m_map_ui.EnableModeChange(true);
                }

                m_Connector.Request(
                    GameOpenAreaRequest.Create((int)series.GetIds()[0]),
                    null, false, false
                );
			}
		}
    }

    /// <summary>
    /// ハードモード開放時に配信される実績情報を見つけるためのメソッド
    /// </summary>
    public void GetHardModeAchievement()
    {
        // Skips the request once the achievement is cached.
        if (GameWork.s_map_start_data.m_hard_achievement != null)
        {
            return;
        }
        
        m_Connector.Request(
            GameGetUserAchievementRequest.Create(),
            (bool success, ServerWebResponse response) =>
            {
                if (success)
                {
                    GameGetUserAchievementResponse cast_response = response as GameGetUserAchievementResponse;
                    foreach (SvAchievement achievement in cast_response.achievements)
                    {
                        if (achievement.achievement_id == HARD_MODE_ACHIEVEMENT)
                        {
                            GameWork.s_map_start_data.m_hard_achievement = achievement;
                            m_map_main.m_map_ui.SetHardAchievement();
                            break;
                        }
                    }
                }
            }
        );
    }

    /// <summary>
    /// ハードモード実績の報酬を受け取る
    /// </summary>
    /// <param name="callback"></param>
    public void ReceiveHardModeAchievement(System.Action callback)
    {
        m_Connector.Request(
            GameReceiveUserAchievementItemRequest.Create(HARD_MODE_ACHIEVEMENT),
            (bool success, ServerWebResponse response) =>
            {
                if (success)
                {
                    GameReceiveUserAchievementItemResponse cast_response = (GameReceiveUserAchievementItemResponse)response;
                    GameWork.s_map_start_data.m_hard_achievement = cast_response.next;
                    m_map_main.m_map_ui.SetHardAchievement();
                    // The callback runs only on success.
                    callback();
                }
            }
        );
    }
    
    /// <summary>
    /// トレジャーボックス（通信）
    /// </summary>
    /// <param name="area_id">エリアＩＤ</param>
    /// <param name="hub_id">配置ＩＤ</param>
    public void TresureQuest(int area_id, int hub_id)
    {
        List<SvQuestAllData> quest_list = QuestUtil.GetUserQuestsByAreaAndHub(area_id, hub_id, false);

        // More than one quest on a hub, or none, is treated as an error and nothing is sent.
        if (quest_list.Count > 1)
        {
            //「※マス目にパーツが2つ重複する可能性あり」
            //「　あり得ないエラーだけど暫定措置」
            return;
        }
        else if (quest_list.Count == 0)
        {
            //安全措置
            return;
        }

        // Only an uncleared box opens; the last quest is recorded first because the callback
        // finishes it.
        if ( quest_list[0].is_cleared == (int)SvDef.BoolType.FALSE )
        {
            QuestUtil.SetLastQuest(quest_list[0].quest_id);

            m_Connector.Request(
                GameOpenTreasureBoxRequest.Create(quest_list[0].quest_id),
                CallbackEndTresureQuest
            );
        }
    }

    /// <summary>
    /// エラーコードを送る
    /// </summary>
    /// <param name="error_code">エラーコード</param>
    public void GetResCode(int error_code)
    {
        m_Connector.Request(
            GameGetResCodeRequest.Create(error_code),
            CallbackGetResCode
        );
    }
    

    /// <summary>
    /// クエストバトルをスキップ
    /// </summary>
    /// <param name="quest_id">クエストＩＤ</param>
    public void StartQuestBattleSkip(int quest_id, bool init = true)
    {
		// If stamina runs short, 100 stamina is added through a debug request and the skip is
		// retried with init left at true, which resets the skip count. The retry runs whether or
		// not the request succeeded.
		if (QuestUtil.GetLastBaseQuest().stamina_cost > UserDataManager.Param.stamina)
		{
			m_Connector.Request(
				DbgDbgUserDataRequest.Create("stamina", 0, 100, "add"),
				delegate(bool success, ServerWebResponse response){
					UserDataManager.Param.stamina += 100;
					this.StartQuestBattleSkip(quest_id);
				}
			);
			return;
		}

        List<long> ship_key = new List<long>();
        List<int> sortie_num = new List<int>();
        // 艦隊チェックはサーバーでやってるので、クライアントでは考えない
        foreach (SvShipAllData ship in UserDataManager.Ships.Values)
        {
            // Ships with a sortie_index of -1 are not in a fleet; keys and indices are kept in the
            // same order.
            if (ship.sortie_index != -1)
            {
                ship_key.Add(ship.key);
                sortie_num.Add(ship.sortie_index);
            }
        }

        // 今のマップからスキップできる条件
        if (QuestUtil.GetLastBaseQuest().type == (int)QuestTypeDef.EXPEDITION)
        {
            // 遠征
            m_Connector.Request(
                GameStartExpeditionBattleRequest.Create(
                    quest_id,
                    m_Connector.GetUnderScoreString<long>(ship_key.ToArray()),
                    m_Connector.GetUnderScoreString<int>(sortie_num.ToArray()),
                    0,
                    null
                ),
                CallbackStartQuestBattleSkip
            );
        }
        else if (((int)QuestTypeDef.TREASURE_CHEST == QuestUtil.GetLastBaseQuest().type) ||
                 (11 == QuestUtil.GetLastBaseQuest().type))
        {
            m_Connector.Request(
                GameOpenTreasureBoxRequest.Create(quest_id),
                CallbackEndQuestBattleSkip
            );
        }
        else
        {
            // 通常戦闘
            m_chain_battle_round = QuestUtil.GetLastBaseQuest().chain_battle_round;

			// 状態進行型はチケット使用
			if (QuestUtil.GetLastBaseQuest().type == (int)QuestTypeDef.TAG_COMPLETE)
			{
				bool tag_allset = false;
				if (UserDataManager.Items.ContainsKey((int)SvItemCategoryDef.TAG_KEY) && 
                    UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY].ContainsKey(1) && 
                    UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY][1].num > 0 && 

                    UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY].ContainsKey(2) && 
                    UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY][2].num > 0 && 

                    UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY].ContainsKey(3) && 
                    UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY][3].num > 0)
				{
                    // One of each of keys 1–3 is spent locally before the request, and the keys
                    // are not restored if the request fails.
                    UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY][1].num--;
                    UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY][2].num--;
                    UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY][3].num--;
					m_map_main.m_map_ui.SetKeyNum();
                    tag_allset = true;
				}
                
				if (tag_allset == false)
				{
					// 鍵が足りない場合は中断する
                    m_map_main.m_quest_auto_complete = true;
                    m_map_main.m_quest_auto_error = true;
                    m_skip_count = 0;
					return;
				}
			}

            // Only the first call loads the skip count; looping calls keep the count that is going
            // down.
            if (init)
            {
                m_skip_count = m_map_main.m_quest_skip_count;
            }
            m_Connector.Request(
                GameStartQuestBattleRequest.Create(
                    quest_id,
                    m_Connector.GetUnderScoreString<long>(ship_key.ToArray()),
                    m_Connector.GetUnderScoreString<int>(sortie_num.ToArray()),
                    0,
                    null),
                CallbackStartQuestBattleSkip
            );
        }
    }

    public void ResetExpedition()
    {
        m_Connector.Request(
            GameResetUserExpeditionRequest.Create(),
            (bool success, ServerWebResponse response) =>
            {
                if (success)
                {
                    m_map_main.m_map_func.ClearAreaData();

                    m_Connector.Request(
                        GameGetUserDataRequest.Create(),
                        (bool s, ServerWebResponse r) =>
                        {
                            if (s)
                            {
                                // 遠征戦闘用の艦隊情報を無効化
                                if (GameWork.s_btl_start_data != null)
                                {
                                    // Saved expedition battle state is replaced with empty maps,
                                    // so nothing from before the reset carries over.
                                    GameWork.s_btl_start_data.save_my_ship = new Dictionary<long, SvSaveShip>();
                                    GameWork.s_btl_start_data.save_my_hero = new Dictionary<long, SvSaveHero>();
                                    GameWork.s_btl_start_data.save_enemy_ship = new Dictionary<long, SvSaveShip>();
                                    GameWork.s_btl_start_data.save_enemy_hero = new Dictionary<long, SvSaveHero>();
                                }

                                GameGetUserDataResponse cast_response = r as GameGetUserDataResponse;
                                // User data is reloaded before the scene change, so the expedition
                                // map starts from fresh data.
                                UserDataManager.SetUserData(cast_response.user_data);

                                SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.expedition_map));
                            }
                        },
                        true
                    );
                }

            }
        );
    }

    /// <summary>
    /// エリア開放終了
    /// </summary>
    private void CallbackGameOpenAreaRequest(bool success, ServerWebResponse response)
    {
        if (success)
        {
            // エリアごとの処理に移動
            m_map_func.OpenArea();
        }
    }

    /// <summary>
    /// トレジャーボックス終了
    /// </summary>
    private void CallbackEndTresureQuest(bool success, ServerWebResponse response)
    {
        if (success)
        {
            GameOpenTreasureBoxResponse cast_response = response as GameOpenTreasureBoxResponse;

            //　SetResultDataリストに戦果文字列を一つだけ追加する
            //　戦果データもマップのデータ更新より先に取得する
            //　戦果文字列なし = null 扱い          
            GameWork.s_btl_result_data.result_data = cast_response.result;

            QuestUtil.SetLastQuestFinished();

            m_map_func.CheckMapState();

            // 演出
            m_map_main.SetTresureOpenWait();
        }
    }

    /// <summary>
    /// クエストバトルをスキップ終了
    /// </summary>
    private void CallbackStartQuestBattleSkip(bool success, ServerWebResponse response)
    {
        if (success)
        {
            if ( QuestUtil.GetLastBaseQuest().type == ( int )QuestTypeDef.EXPEDITION)
            {
                GameStartExpeditionBattleResponse cast_response = response as GameStartExpeditionBattleResponse;

                m_Connector.Request(
                    GameEndExpeditionBattleRequest.Create(
                        cast_response.quest_battle_id,
                        1,
                        0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                    ),
                    CallbackEndQuestBattleSkip
                );
            }
            else
            {
                SvQuestData quest_data = QuestUtil.GetLastBaseQuest();
                GameStartQuestBattleResponse cast_response = response as GameStartQuestBattleResponse;

                m_treasure_num = 0;
                // Each dropping enemy ship and each dropping hero counts as one treasure.
                foreach ( SvShipAllData enemy_ship in cast_response.enemy_ships)
                {
                    if ( enemy_ship.is_drop == 1 )
                    {
                        m_treasure_num++;
                    }

                    foreach( SvSoldierTeamObj enemy_soldier in enemy_ship.soldiers)
                    {
                        if ( enemy_soldier.hero.is_drop == 1 )
                        {
                            m_treasure_num++;
                        }
                    }
                }

                m_chain_battle_round--;
                
                if ( m_chain_battle_round > 0 )
                {
                    this.m_Connector.Request(
                        GameNextQuestBattleRequest.Create(
                            cast_response.quest_battle_id,
                            (quest_data.chain_battle_round - m_chain_battle_round) + 1,
                            1,
                            0, string.Empty, string.Empty, string.Empty, string.Empty, 
                            m_treasure_num,
                            cast_response.sp_ship_num, 0, string.Empty, string.Empty, string.Empty ),
                        CallbackNextQuestBattleSkip
                    );
                }
                else
                {
                    this.m_Connector.Request(
                        GameEndQuestBattleRequest.Create(
                            cast_response.quest_battle_id,
                            1,
                            0, 0, 0,
                            string.Empty, string.Empty, string.Empty, string.Empty, 
                            string.Empty, string.Empty, string.Empty,
                            m_treasure_num,
                            cast_response.sp_ship_num, 0, string.Empty, string.Empty, string.Empty ),
                        CallbackEndQuestBattleSkip
                    );
                }
            }
        }
        else
        {
            m_map_main.m_quest_auto_complete = true;
            m_map_main.m_quest_auto_error = true;
        }
    }
    
    /// <summary>
    /// クエストバトルをスキップ終了
    /// </summary>
    private void CallbackNextQuestBattleSkip(bool success, ServerWebResponse response)
    {
        if (success)
        {
            SvQuestData quest_data = QuestUtil.GetLastBaseQuest();
            GameNextQuestBattleResponse cast_response = response as GameNextQuestBattleResponse;

            m_treasure_num = 0;
            foreach ( SvShipAllData enemy_ship in cast_response.enemy_ships)
            {
                if ( enemy_ship.is_drop == 1 )
                {
                    m_treasure_num++;
                }

                foreach( SvSoldierTeamObj enemy_soldier in enemy_ship.soldiers)
                {
                    if ( enemy_soldier.hero.is_drop == 1 )
                    {
                        m_treasure_num++;
                    }
                }
            }

            m_chain_battle_round--;
            
            if ( m_chain_battle_round > 0 )
            {
                m_Connector.Request(
                    GameNextQuestBattleRequest.Create(
                        cast_response.quest_battle_id,
                        (quest_data.chain_battle_round - m_chain_battle_round) + 1,
                        1,
                        0, string.Empty, string.Empty, string.Empty, string.Empty, 
                        m_treasure_num,
                        cast_response.sp_ship_num, 0, string.Empty, string.Empty, string.Empty ),
                    CallbackNextQuestBattleSkip
                );
            }
            else
            {
                m_Connector.Request(
                    GameEndQuestBattleRequest.Create(
                        cast_response.quest_battle_id,
                        1,
                        0, 0, 0,
                        string.Empty, string.Empty, string.Empty, string.Empty, 
                        string.Empty, string.Empty, string.Empty,
                        m_treasure_num,
                        cast_response.sp_ship_num, 0, string.Empty, string.Empty, string.Empty ),
                    CallbackEndQuestBattleSkip
                );
            }
            
        }
        else
        {
            m_map_main.m_quest_auto_complete = true;
            m_map_main.m_quest_auto_error = true;
        }
    }

    
    /// <summary>
    /// クエストバトルをスキップ終了
    /// </summary>
    private void CallbackEndQuestBattleSkip(bool success, ServerWebResponse response)
    {
        if (success)
        {
            // Each finished battle uses one skip; the loop goes on only while skips remain, auto
            // mode has not stopped, and skip mode is on.
            m_skip_count--;

            // キーの表示を書き換える
            m_map_main.m_map_ui.SetKeyNum();

            // キーが残っていた場合はループする
            if (m_skip_count > 0 && m_map_main.m_quest_auto_complete == false && m_map_main.m_quest_skip == true)
            {
                SvQuestData quest = QuestUtil.GetLastBaseQuest();
                StartQuestBattleSkip(quest.id, false);
            }
            else
            {
                // The quest is marked finished before the map state check, which reads it.
                QuestUtil.SetLastQuestFinished();
                QuestUtil.ClearLastQuest();



                m_map_func.CheckMapState();

                m_map_main.SetProcNull();
            }
        }
        else
        {
            m_map_main.m_quest_auto_complete = true;
            m_map_main.m_quest_auto_error = true;
        }
    }

    /// <summary>
    /// 送信終了
    /// </summary>
    private void CallbackGetResCode(bool success, ServerWebResponse response)
    {
        if (success)
        {
            // 何もない
        }
    }
}
