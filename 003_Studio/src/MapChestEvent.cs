using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Map controller for the treasure-chest event: it enables the day's boss hub, then polls the
/// shared gauge and plays the phase-change effect.
/// </summary>
public class MapChestEvent : MapBase
{
    /// <summary>
    /// Static, so it outlives this map instance; InitLoad replaces it from base data for area 0.
    /// </summary>
    public static SvEventData m_event_data = new SvEventData();

    private SvTagProgress m_progress;
    public MapChestEventParts m_parts;                      //　チェスト用パーツ
    private bool m_parts_initialized;

    private bool m_tag_enable;
    private int m_boss_hub;
    private int m_boss_hub_open_quest_id;

    float POLLING_INTERVAL = 30f;
    /// <summary>
    /// Small initial value, separate from the real interval that MainLoop loads from define data.
    /// </summary>
    float m_polling = 0.01f;
    private ConnectBase m_conn = new ConnectBase();

    protected override int m_map_series
    {
        get { return (int)MapSeriesIdDef.EVENT_CHEST; }
    }

    public override void InsertDialog_ExceptBackFromRTS()
    {
        base.InsertDialog_ExceptBackFromRTS();
        if(!TutorialManager.IsTutorial)
        {
            DialogInsertionManager.Instance.EvalInsertion(InsertionPlaceDef.MAP_EVENT, new InsertionDialogType[] { InsertionDialogType.CpShopOffer, InsertionDialogType.SpecialQuest });
        }
        // The handler is removed before it is added, so repeated calls keep a single handler.
        DialogInsertionManager.Instance.eventFinished -= OnInsertionFinished;
        DialogInsertionManager.Instance.eventFinished += OnInsertionFinished;
    }

    private void OnInsertionFinished(InsertionDialogType type, object arg)
    {
        if (this == null)
        {
            DialogInsertionManager.Instance.eventFinished -= OnInsertionFinished;
            return;
        }
        if (type == InsertionDialogType.SpecialQuest)
        {
            var param = (SpecialQuestTrigger) arg;
            OpenSpecialQuest(param.QuestData.id);
        }
    }
    
    private void OpenSpecialQuest(int sp_quest_id)
    {
        ConnectBase connector = new ConnectBase();
        connector.Request(GameOpenSpecialQuestRequest.Create(sp_quest_id), (bool success, ServerWebResponse response) => {
            if(success)
            {
                var cast_response = (GameOpenSpecialQuestResponse) response;
                int quest_id = cast_response.quest_id;
                SvQuestData quest_data = BaseDataManager.GetBaseData().questList[quest_id];
                MapArea area_data = DataTableManager.GetData<MapArea>(quest_data.area_id);
                if(QuestUtil.CanPlayQuest(quest_id))
                {
                    // Only hub 0 of the current area is advanced, whichever area the opened quest
                    // belongs to.
                    MapHub hub = m_area[m_current_area_index].GetHub(0);
                    hub.SetNext(true);
                }
            }
        });
    }

    public override void InitLoad()
    {
        base.InitLoad();

        // 開催中のランキングがあるかチェック
        bool tag_ranking_exist = false;
        foreach (SvRankingData ranking in BaseDataManager.GetBaseData().rankingList)
        {
            if (ranking.ct_type == (int)RankingTypeDef.EVENT_CHEST)
            {
                // Both bounds are exclusive; a ranking at exactly its start or end instant does
                // not show the button.
                if (TimeUtil.Now > TimeUtil.GetDateTime(ranking.start, true) &&
                    TimeUtil.Now < TimeUtil.GetDateTime(ranking.end, true))
                {
                    tag_ranking_exist = true;
                    break;
                }
            }
        }

        if (tag_ranking_exist)
        {
            m_map_main.m_map_ui.m_ranking_button.gameObject.SetActive(true);
            m_map_main.m_map_ui.RankingButtonEvent = OnRankingButton;
        }

        if(m_map_main.m_map_ui.m_travel_info != null)
        {
            m_map_main.m_map_ui.m_travel_info.SetUp();
        }

        // チェストイベント用初期情報を取得
        m_event_data = BaseDataManager.GetEventDataByAreaId(m_area[0].GetId());
        // ★テスト用★
        if (m_event_data.boss_id == 0)
        {
            // A boss_id of 0 is treated as missing data and replaced with fixed values.
            m_event_data.boss_id = 10100021;
            m_event_data.effect_item_id = 1;
        }

        StartCoroutine(MainLoop());
    }

	protected override void FirstHubEnable(int area)
	{
        GetArea(area).GetHub(0).Enable();
	}

    public override void CheckIngameTutorial()
    {
    }

	protected override void HubEnableAdditive()
	{
        // 本日適用の位置データを表示
        int opendArea = 0;
        int opendHub = 0;
        DateTime now = TimeUtil.Now;

        // Only quests with serif_text that are active now place hubs; if several match, the last
        // one decides the boss area and hub.
        foreach (SvQuestData quest in QuestUtil.GetBaseQuestBySeries(m_series.GetIds()))
        {
            if(string.IsNullOrEmpty(quest.serif_text))
            {
                continue;
            }

            if(TimeUtil.GetDateTime(quest.start_time, true) > now || TimeUtil.GetDateTime(quest.end_time, true) < now)
            {
                continue;
            }
            HubEnable(quest.area_id, quest.position_id, true);
            opendArea = quest.area_id;
            opendHub = quest.position_id;
        }

        // An area or hub ID of 0 means nothing is active today, and the gauge loop in MainLoop
        // then waits forever.
        if(opendArea != 0 && opendHub != 0)
        {
            SvItemData[] itemData = new SvItemData[1];
            itemData[0] = new SvItemData();
            itemData[0].category = (int)SvItemCategoryDef.TRAVEL_BOSS;
            itemData[0].id = m_event_data.boss_id;
            m_area[0].GetHubFromID(opendHub).SetBalloon(itemData, "map_symbol_icon_item_03", " ");

            // 活性化開始
            m_tag_enable = true;
            m_map_main.m_map_ui.DispKeyNum(true);

            m_boss_hub = opendHub;
            // ボスマスを開放するクエストを見つける
            foreach (SvQuestData quest in BaseDataManager.GetBaseData().questList.Values)
            {
                // The boss hub's opener is the area-0 quest whose cultivate_id1 points to it; the
                // last match wins.
                if(m_area[0].GetId() == quest.area_id && quest.cultivate_id1 == m_boss_hub)
                {
                    m_boss_hub_open_quest_id = quest.id;
                }
            }
        }
    }

    protected override void GetUserQuestAdditve(int area_id, int hub_id, List<SvQuestAllData> quests)
    {
        // 終了しているトレジャーチェストのみ。配置情報にについているクエストは出ない仕様になっている
        foreach (SvQuestData quest in QuestUtil.GetBaseQuestsByAreaAndHub(area_id, hub_id))
        {
            // Adds active chest quests the user has no record of yet, so the hub can offer them.
            if(!string.IsNullOrEmpty(quest.serif_text) && QuestUtil.GetUserQuestByID(quest.id) == null)
            {
                SvQuestAllData questAllData = new SvQuestAllData();
                questAllData.quest_id = quest.id;
                quests.Add(questAllData);
            }
        }
        base.GetUserQuestAdditve(area_id, hub_id, quests);
    }

    private void OnRankingButton()
    {
        RankingWindow ranking = RankingWindow.OpenPlayerRanking(RankingCountTypeDef.TRAVEL_POINT, 0);

        if (m_map_main.m_map_ui.m_travel_info != null)
        {
            ranking.eventClose = () =>
            {
                m_map_main.m_map_ui.m_travel_info.RefreshRanking();
            };
        }
    }

    IEnumerator MainLoop()
    {
        // Waits for the parts to be assigned and for HubEnableAdditive to activate the event
        // before any polling starts.
        while (m_parts == null)
        {
            yield return null;
        }

        while(m_tag_enable == false)
        {
            yield return null;
        }        

        POLLING_INTERVAL = BaseDataManager.GetDefineData(DefineDataType.TIME_POLLING_CHEST_EVENT);

        m_parts.chest_gauge_root.SetActive(true);

        bool is_fever = false;

        SvCampaignData fever;
        if(CampaignUtil.HasCampaign(out fever, CampaignTypeDef.CHEST_EVENT_FEVER, m_area[0].GetId(), (int)HubConnectorDataTypeDef.TREAZURE_CHEST_GAUGE, 0))
        {
            if(CampaignUtil.IsCampaignValid(fever, m_area[0].GetId(), (int)HubConnectorDataTypeDef.TREAZURE_CHEST_GAUGE, 0))
            {
	            MapMain.Instance.m_map_ui.SetChestEventFever(fever,true);
                is_fever = true;
            }
        }
        if( is_fever == false)
        {
            MapMain.Instance.m_map_ui.SetChestEventFever(fever);
        }

        // 鍵情報表示
        bool disp_key = false;
        for( int i=0; i<m_parts.m_keys.Length; i++)
        {
            // TAG_KEY item ids are 1-based: key slot i matches item i + 1. Owned keys are hidden,
            // and missing ones stay shown.
            if(UserDataManager.Items.ContainsKey((int)SvItemCategoryDef.TAG_KEY) && UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY].ContainsKey(i + 1) && UserDataManager.Items[(int)SvItemCategoryDef.TAG_KEY][i + 1].num > 0)
            {
                m_parts.m_keys[i].alpha = 0f;
            }
            else
            {
                disp_key = true;
                m_parts.m_keys[i].alpha = 1f;
            }
        }
        m_parts.m_key_base.SetActive(disp_key);

        // ボスのグレーアウトを行う
        if (disp_key)
        {
            MapHub boss_hub = m_area[0].GetHubFromID(m_boss_hub);
            boss_hub.SetDisabledColor();
        }

        bool polling;
        bool is_rush = false;
        float wait;
        // An instance that Unity has destroyed compares false, which ends the loop when the map is
        // unloaded.
        while (this)
        {
            // HUBの情報が取れるまで待つ
            polling = true;
            is_rush = false;
            while (polling)
            {

                // 通信前に非検査
                while (m_map_main.IsProcExec())
                {
                    yield return null;
                }

                m_conn.Request(
                    GameGetTagGaugeInfoRequest.Create(is_rush ? 1 : 0),
                    (bool success, ServerWebResponse response) =>
                    {
                        // The response can arrive after this object is destroyed.
                        if (this == null)
                        {
                            return;
                        }
                        if (success)
                        {
                            GameGetTagGaugeInfoResponse cast_response = (GameGetTagGaugeInfoResponse)response;
                            m_progress = cast_response.tag_progress;

                            bool show_phase_change_animation = true;

                            SvQuestAllData quest_data = QuestUtil.GetUserQuestByID(m_boss_hub_open_quest_id);
                            // The phase-change effect and rush mode apply only once the quest that
                            // opens the boss hub is cleared.
                            if (quest_data == null || quest_data.is_cleared == 0)
                            {
                                show_phase_change_animation = false;
                            }

                            if (m_parts)
                            {
                                if (m_progress.is_phase_changed == 1)
                                {
                                    if(show_phase_change_animation) 
	                                { 
	                                    WindowSystem.CloseAll();

                                        // フェイズ移動表示
                                        // 履歴は０％にする
	                                    m_parts.m_tag_gauge.fillAmount = 0f;
	                                    // Shows the previous phase at 0% before the effect; the
	                                    // new phase number is set after the fill animation.
	                                    m_parts.m_tag_phase.text = string.Empty + (m_progress.phase - 1);
	                                    m_parts.m_tag_progress.text = string.Format( Localization.Get("CHEST_MAP_TAG_REMAIN"), 0.ToString( "0" ) );

                                        m_parts.m_gauge_effect.SetActive(true);
	                                    
	                                    // Ending the inner poll loop here moves the flow on to the
	                                    // drama and the fill animation below.
	                                    polling = false;
	                                }
                                    else
	                                {
                                        // フェイズ移動後のループ
                                        // ゲージカンストを見せるため、移動していたらリアルタイムにずらす
                                        m_parts.m_tag_gauge.fillAmount = m_progress.progress;
                                        m_parts.m_tag_phase.text = string.Empty + m_progress.phase;
                                        m_parts.m_tag_progress.text = string.Format(Localization.Get("CHEST_MAP_TAG_REMAIN"), (m_progress.progress * 100f).ToString("0"));

	                                    m_parts.m_gauge_effect.SetActive(false);
	                                }
                                    
                                }
                                else
                                {
                                    // 通常状態
                                    m_parts.m_tag_gauge.fillAmount = m_progress.progress;
                                    m_parts.m_tag_phase.text = string.Empty + m_progress.phase;
                                    m_parts.m_tag_progress.text = string.Format(Localization.Get("CHEST_MAP_TAG_REMAIN"), (m_progress.progress * 100f).ToString("0"));

                                    m_parts.m_gauge_effect.SetActive(false);
                                }

                            }

                            SvCampaignData rush;
                            is_rush = false;
                            if(CampaignUtil.HasCampaign(out rush, CampaignTypeDef.CHEST_EVENT_RUSH, m_area[0].GetId(), (int)HubConnectorDataTypeDef.TREAZURE_CHEST_GAUGE, 0))
                            {
                                if(CampaignUtil.IsCampaignValid(rush, m_area[0].GetId(), (int)HubConnectorDataTypeDef.TREAZURE_CHEST_GAUGE, 0))
                                {
                                    if(show_phase_change_animation)
                                    {
                                        m_map_main.m_map_ui.SetChestEventRush(rush, true);
                                        // is_rush is read in the next request's parameter (1 while
                                        // rush is active).
                                        is_rush = true;
                                    }
                                }
                            }
                            if(is_rush == false)
                            {
                                m_map_main.m_map_ui.SetChestEventRush(rush, false);
                            }
                        }
                    },
                    false, false
                );
                
                wait = 0f;
                // Waits up to POLLING_INTERVAL seconds; a response that clears polling ends the
                // wait at once.
                while( polling && wait < POLLING_INTERVAL)
                {
                    wait += Time.deltaTime;
                    yield return null;
                }
            }

            // これ以後はブレーキかかってるので
            // フェイズ変わる時の演出
            SingletonBase<DramaDataManager>.Instance.Load(m_progress.change_drama_name);
            while (DramaDataManager.IsLoading)
            {
                yield return null;
            }
            while (DramaDataManager.IsFinished == false)
            {
                yield return null;
            }
            PlayAreaBGM();

            // 変化完了演出。本体は0へのループになっているので、見せるだけ
            float change_phase_step = 0f;
            // A cosmetic 0→100% fill over about one second; the server value is not used here.
            while (change_phase_step < 1f)
            {
                change_phase_step += Time.deltaTime;
                float progress = Mathf.Lerp(0f, 1f, change_phase_step);
                m_parts.m_tag_gauge.fillAmount = progress;
                m_parts.m_tag_progress.text = string.Format(Localization.Get("CHEST_MAP_TAG_REMAIN"), (progress * 100f).ToString("0"));

                yield return null;
            }

            m_parts.m_tag_gauge.fillAmount = 1f;
            m_parts.m_tag_progress.text = string.Format(Localization.Get("CHEST_MAP_TAG_REMAIN"), (1f * 100f).ToString("0"));
            m_parts.m_tag_phase.text = string.Empty + m_progress.phase;
            m_parts.m_gauge_effect.SetActive(false);
        }
            
    }
}
