/*
 * Specializes the map base for series 5. Outside tutorials it queues special-quest and shop-offer
 * dialogs. When a special-quest dialog finishes, it opens that quest on the server and flags the
 * first hub of the current area if the quest is playable. InitLoad shows a ranking button while a
 * matching ranking is running. Quest loading adds placeholder records for quests with serif text
 * that the user has no record of.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapTravel : MapBase
{
	protected override int m_map_series { get { return 5; } }

	public override void InsertDialog_ExceptBackFromRTS()
	{
		base.InsertDialog_ExceptBackFromRTS();

		// チュートリアル中は見せない
		if(!TutorialManager.IsTutorial)
		{
			DialogInsertionManager.Instance.EvalInsertion(InsertionPlaceDef.MAP_EVENT,
						InsertionDialogType.CpShopOffer,
						InsertionDialogType.SpecialQuest);
		}

		// ダイアログに差し込む為のスペシャルクエストは、ダイアログを非表示にしたタイミングで購入完了
		DialogInsertionManager.Instance.eventFinished -= OnInsertionFinished;
		// Removing before adding keeps a single subscription however often this runs, so the
		// handler never fires twice.
		DialogInsertionManager.Instance.eventFinished += OnInsertionFinished;
	}

	private void OnInsertionFinished(InsertionDialogType type ,object arg)
	{
		// Unity's overloaded == reports a destroyed map as null. The manager instance outlives the
		// map, so the handler unsubscribes itself in that case.
		if(this == null)
		{
			DialogInsertionManager.Instance.eventFinished -= OnInsertionFinished;
			return;
		}
		if(type == InsertionDialogType.SpecialQuest)
		{
			// arg is cast directly, so a SpecialQuest insertion must pass a SpecialQuestTrigger.
			SpecialQuestTrigger data = (SpecialQuestTrigger)arg;
			OpenSpecialQuest(data.QuestData.id);
		}
	}

	//==================================================================================================
	private void OpenSpecialQuest(int sp_quest_id)
	{
		ConnectBase con = new ConnectBase();

		con.Request(
			GameOpenSpecialQuestRequest.Create(sp_quest_id),
            delegate(bool success, ServerWebResponse response)
			{
				if (success)
				{
					GameOpenSpecialQuestResponse res = response as GameOpenSpecialQuestResponse;

                    SvQuestData qData = BaseDataManager.GetBaseData().questList[res.quest_id];
                    MapArea area = DataTableManager.GetData<MapArea>(qData.area_id);

                    // The first hub of the area currently shown is marked with SetNext(true) only
                    // when the opened quest can be played.
                    if(QuestUtil.CanPlayQuest(res.quest_id))
					{
                        MapHub hub = m_area[m_current_area_index].GetHub(0);
                        hub.SetNext(true);
                    }
				}
		});
	}

	//==================================================================================================
    public override void InitLoad()
    {
        base.InitLoad();

        // 旅キャラランキングが有効かどうか
        bool ranking = false;

        foreach(SvRankingData rank_data in BaseDataManager.GetBaseData().rankingList)
        {
            if (rank_data.ct_type == 6)
            {
                // Both bounds are strict, so the button stays hidden at exactly the start or end
                // time. The first running entry with ct_type 6 is enough.
                if((TimeUtil.Now > TimeUtil.GetDateTime(rank_data.start, true)) && (TimeUtil.Now < TimeUtil.GetDateTime(rank_data.end, true)))
                {
                    ranking = true;
                    break;
                }
            }
        }
        // 旅キャラポイントランキングボタン
        if (ranking)
        {
            // MapUI routes the button's click to RankingButtonEvent.
            m_map_main.m_map_ui.m_ranking_button.gameObject.SetActive(true);
            m_map_main.m_map_ui.RankingButtonEvent = OnRankingButton;
        }

		if(m_map_main.m_map_ui.m_travel_info != null)
		{
			m_map_main.m_map_ui.m_travel_info.SetUp();
		}
    }

    protected override void FirstHubEnable(int area)
    {
        GetArea(area).GetHub(0).Enable();
    }

	//==================================================================================================
	// チュートリアル構造が異なるので抑制
	public override void CheckIngameTutorial()
	{
	}

	//==================================================================================================
	protected override void GetUserQuestAdditve(int area_id, int hub_id, List<SvQuestAllData> quests)
	{
		foreach (SvQuestData quest in QuestUtil.GetBaseQuestsByAreaAndHub(area_id, hub_id))
		{
			// お便り型クエストの場合は下記の扱いにする
            if (!string.IsNullOrEmpty(quest.serif_text))
			{
				SvQuestAllData user_data = QuestUtil.GetUserQuestByID(quest.id);

				// Only the quest id is filled in. Quests that already have a user record, and
				// quests without serif text, add nothing here.
				if (user_data == null)
				{
					// 未到達クエストと同じアクセスの為生成
					SvQuestAllData quest_data = new SvQuestAllData();
					quest_data.quest_id = quest.id;
                    quests.Add(quest_data);
				}
			}
		}

        // The base call runs after the placeholders are appended to the same list.
        base.GetUserQuestAdditve(area_id, hub_id, quests);
	}

    //==================================================================================================
    private void OnRankingButton()
    {
		RankingWindow rank = RankingWindow.OpenPlayerRanking(RankingCountTypeDef.TRAVEL_POINT, 0);

		if(m_map_main.m_map_ui.m_travel_info != null)
		{
			// Closing the ranking window refreshes the travel info panel, but only when that panel
			// exists.
			rank.eventClose = () =>
			{
				m_map_main.m_map_ui.m_travel_info.RefreshRanking();
			};
		}
    }
}
