/*
 * Claims the reward of the achievement whose id is 1 at the end of the intro. The constructor
 * fetches the user's achievements, and if that entry is receivable it requests the item, totals
 * the rewards and opens the clear screen. When the DebugTutorial intro debug flag is set, nothing
 * is sent.
 */
using UnityEngine;

public class TutorialGameSummary_ShowTutorialIntoEnd
{
	// 達成報酬をもらう
	ConnectBase m_Connector = new ConnectBase();

	public TutorialGameSummary_ShowTutorialIntoEnd()
	{
		// デバッグ時は何もしない
		if (null != SingletonBase<DebugTutorial>.Instance
		    && SingletonBase<DebugTutorial>.Instance.intro.do_debug) {
			
			return;
		}
		
		// tips:これを実行したら達成報酬を処理して見かけ上報酬を受け取れなくなった。
		m_Connector.Request(GameGetUserAchievementRequest.Create(), (success, response) =>{
			// Nothing is done unless the request succeeded and returned a
			// GameGetUserAchievementResponse.
			var user_achi_data = response as GameGetUserAchievementResponse;
			if( !success || user_achi_data == null ){
				return;
			}

			var user_achi = System.Array.Find( user_achi_data.achievements, o => o.achievement_id == 1 );
			if( user_achi != null ){
			
				//実績達成してて、実績API報酬Recive状態が1だったら
				if(user_achi.is_receivable == 1){
					// 報酬を要求する
					m_Connector.Request( GameReceiveUserAchievementItemRequest.Create( user_achi.achievement_id ), ( b, r)=>{
						// 成功したら、報酬などの演出を出す
						if( b ){
							
							int gold = 0;
							int holyChip = 0;
							int ap = 0;
							
			            if(!string.IsNullOrEmpty(user_achi.gpgsid))
			            {
			                GooglePlayGameServiceUtil.SetAchiveMent(user_achi.gpgsid);
			            }

							// Rewards are summed by category: 1 into gold, 2 into holyChip, 3 into
							// ap, and any other category is ignored. Two category-1 items of 100
							// and 50 give gold 150.
							foreach( var item in user_achi.reward_list ){
								if( item.category == 1 )
									gold += item.num;
								if( item.category == 2 )
									holyChip += item.num;
								if( item.category == 3 )
									ap += item.num;
							}

							SeManager.PlayJingle("ME_03", false);

							// 最後にはこの報酬画面
							MapQuestClearDirection.Open( false, false, gold, holyChip, null,
								Localization.Get("QUEST_CLEAR_TUTORIAL"), ap, 0, null );
						}
					}, false, true);
				}
			}
		}, false, true);
	}
}
