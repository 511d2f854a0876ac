/*
 * Shows the reward table of the selected league while the common data is not in ranking mode.
 * UpdateParts sets the icon and title, clears the grid and replays the tween. For the newest term,
 * it builds one RankingRewardCell per reward and marks the range that holds the player's rank;
 * older terms get a notice label instead. Clicking the background switches back to a ranking view
 * chosen from the player's league and the top league.
 */
using LinqWrapper;
using UnityEngine;

public class LeagueRankingWindowParts_Reward : LeagueRankingWindowParts_Base
{
    //--------------------------
    //-- Inspector
    //--------------------------
    [SerializeField] private UISprite     m_league_icon;
    [SerializeField] private UILabel      m_title;
    [SerializeField] private UILabel      m_none;
    [SerializeField] private UILabel     m_next_reward_time;
    [SerializeField] private UIScrollView m_scroll_view;
    [SerializeField] private UIGrid       m_reward_list;
    [SerializeField] private UITweener    m_tweener;
    [SerializeField] private UIEventListener m_bg_event;
	[SerializeField] private GameObject m_reward_cell_prefab;



	//==============================
	// MonoBehaviour
    //==============================
    protected override void Awake()
    {
        base.Awake();

		m_league_icon.spriteName = string.Empty;
		m_title.text = string.Empty;
        m_none.text = string.Empty;
        m_next_reward_time.text = string.Empty;
    }

    public override void Init(LeagueCommonData comm)
    {
        base.Init(comm);
        
        // 開始時は絶対に入るため。（ランキング表示に戻った際のため、Reset一行目）
        m_tweener.ResetToBeginning();

        m_bg_event.onClick = OnClicked_Bg;

        SetNoneText(string.Empty);
    }

	public override void UpdateParts()
    {

        // In ranking mode, the reward part keeps its old contents.
        if (m_comm.RankingMode)
        {
            return;
        }

        var select_league_id = m_comm.SelectedLeagueID;
        m_league_icon.spriteName = LeagueUtil.GetLeagueIconSprite(select_league_id);
        m_title.text = string.Format(Localization.Get("LEAGUE_TOP_REWARD_TITLE"), LeagueUtil.GetLeagueName(select_league_id));

        // Old cells are removed before new ones are added, so cells never pile up across updates.
        ClearRewardList();
        
        // 前のスクロールバーのサイズのまま表示されて変な感じになるのを防ぐ
        m_tweener.ResetToBeginning();
        m_tweener.PlayForward();

        // Rewards are built only for the newest term; older terms show a notice and leave the grid
        // empty.
        if (m_comm.IsSelectedNewestTerm)
        {
            SetNoneText(string.Empty);
            CreateRewardList(m_comm.SelectedRewards);
        }
        else
        {
            SetNoneText(Localization.Get("LEAGUE_TOP_REWARD_PREV_TERM"));
        }

        m_next_reward_time.text = string.Format(Localization.Get("LEAGUE_TOP_NEXT_REWARD_TIME"), TimeUtil.GetDateTime(m_comm.NextRewardGrandTime));
	}

    //==============================
    // details
    //==============================
    /// <summary>
    /// Noneテキスト
    /// </summary>
    private void SetNoneText( string text )
    {
        m_none.text = text;
        // The label is hidden whenever the text is null or empty.
        m_none.gameObject.SetActive(!string.IsNullOrEmpty(text));
    }

    /// <summary>
    /// 報酬一覧生成
    /// </summary>
    private void CreateRewardList( SvLeagueRankingReward[] rewards )
    {
        if (rewards != null && rewards.Any())
        {
            // The player's rank counts only in the player's own league; elsewhere -1 is used,
            // which falls in no range starting at 0 or above.
            var rank = m_comm.IsSelectedPlayerLeague ? m_comm.PlayerRank : -1;
            for (int i = 0; i < rewards.Length; ++i)
            {
                GameObject go = (GameObject)SceneManager.Instantiate(m_reward_cell_prefab);
                m_reward_list.AddChild(go.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;

                var info = rewards[i];
                // For example, rank 12 with a range of 11 to 20 marks that cell as receivable;
                // rank 21 does not.
                var can_receive = info.start_rank <= rank && rank <= info.end_rank;
				RankingRewardCell cell = go.GetComponent<RankingRewardCell>();
				cell.SetupCell(info.start_rank, info.end_rank, info.items, info.end_rank, info.end_rank_point, can_receive);
                
            }
            // Only after all cells are added is the scroll view reset and the grid asked to
            // reposition.
            m_scroll_view.ResetPosition();
            m_scroll_view.UpdateScrollbars();
            m_reward_list.repositionNow = true;
        }
    }

    /// <summary>
    /// 報酬一覧クリア
    /// </summary>
    private void ClearRewardList()
    {
        foreach (var child in m_reward_list.GetChildList())
        {
            // Each child is detached from the grid before it is destroyed.
            m_reward_list.RemoveChild(child);
            GameObject.Destroy(child.gameObject);
        }
    }


    //==============================
    // event
    //==============================
    
    /// <summary>
    /// 背景クリック
    /// </summary>
    private void OnClicked_Bg(GameObject obj)
    {
        if(m_comm.RankingMode)
        {
            return;
        }

        var top_league_id = m_comm.TopLeagueID;
        var reset_league_id = 0;
        if (LeagueUtil.IsEntry(m_comm.PlayerLeagueID))
        {
            // A player with an entry returns to their own league, unless the top league is
            // selected, in which case it stays selected. For example, with top 10, selected 7 and
            // player 5, the view resets to 5; with 10 selected, it stays on 10. A player without
            // an entry always goes to the top league.
            reset_league_id = top_league_id != m_comm.SelectedLeagueID ? m_comm.PlayerLeagueID : top_league_id;
        }
        else
        {
            reset_league_id = top_league_id;
        }

        m_comm.OpenRankingWithResetSort(reset_league_id);
    }
}
