/*
 * Shows the ranking list of the selected league while the common data is in ranking mode.
 * UpdateParts sets the icon and title, then takes the selected players and sizes a dynamic list to
 * them. It also scrolls toward the local user and writes the next reward time. The list builds and
 * disposes LeagueRankingCell rows through ScrollInEvent and ScrollOutEvent, which index into the
 * stored player array.
 */
using System;
using UnityEngine;

public class LeagueRankingWindowParts_Ranking : LeagueRankingWindowParts_Base
{
    //--------------------------
    //-- Inspector
    //--------------------------
    [SerializeField] private UISprite m_league_icon;
    [SerializeField] private UILabel  m_league_title;
    [SerializeField] private SortButton     m_ranking_sort;
    [SerializeField] private UIDynamicContent m_ranking_list;
    [SerializeField] private UILabel m_next_reward_time;


    //--------------------------
    //-- 非公開メンバ
    //--------------------------
    private SvLeagueRankingPlayer[] m_current_players;


	//==============================
	// MonoBehaviour
    //==============================
    protected override void Awake()
    {
        base.Awake();

		m_league_icon.spriteName = string.Empty;
		m_league_title.text = string.Empty;
        m_next_reward_time.text = string.Empty;
    }

    //==============================
    // LeagueRankingWindowParts_Base
    //==============================
    public override void Init(LeagueCommonData comm)
    {
        base.Init(comm);
    }

    public override void UpdateParts()
    {
        // Outside ranking mode, this part leaves its contents as they were.
        if (!m_comm.RankingMode)
        {
            return;
        }

		var select_league_id = m_comm.SelectedLeagueID;
        m_league_icon.spriteName = LeagueUtil.GetLeagueIconSprite(select_league_id);

        // 自分のブロック名
        string player_block_name = string.Empty;
        // The block name goes into the title only when the selected league is the player's own;
        // otherwise that argument is empty.
        if (select_league_id == m_comm.PlayerLeagueID)
        {
            player_block_name = LeagueUtil.GetBlockNameText(m_comm.PlayerLeagueData.block_name);
        }

        m_league_title.text = string.Format(Localization.Get("LEAGUE_TOP_RANKING_TITLE"), LeagueUtil.GetLeagueName(select_league_id), player_block_name);


        m_current_players = m_comm.SelectedRankingPlayers;
        
        // A null player array gives an empty list instead of failing.
        var player_count = m_current_players == null ? 0 : m_current_players.Length;
        m_ranking_list.Initialize(player_count, ScrollInEvent, ScrollOutEvent);
        AutoScroll();
        
        m_next_reward_time.text = string.Format(Localization.Get("LEAGUE_TOP_NEXT_REWARD_TIME"), TimeUtil.GetDateTime(m_comm.NextRewardGrandTime));
    }

    /// <summary>
    /// ランキングソートボタン生成
    /// </summary>
    public void CreateRankingSortBar( string[] sort_items )
    {
		// The old sort entries are cleared before rebuilding, and the selected index marks the
		// current sort.
		m_ranking_sort.Clear();
		m_ranking_sort.CreateSortList(m_comm.OnChanged_RankingSort, sort_items, m_comm.SelectedSortIndex);
    }


    //==============================
    // details
    //==============================
    /// <summary>
    /// ブロックに参加した時の自動スクロール
    /// 戻りたくないので、戻らないように
    /// </summary>
    private void AutoScroll()
    {
        if (m_current_players == null || m_current_players.Length == 0)
        {
            return;
        }

        if (m_comm.UseAutoRankingScroll)
        {
            var index = Array.FindIndex(m_current_players, a => a.user_id == UserDataManager.UserID);
            if (index > 0)
            {
                index += 1;     // ちょっと下にずらしたい。
                if (index < m_current_players.Length)
                {
                    m_ranking_list.ScrollToAnyLine(index);
                }
                else
                {
                    m_ranking_list.ScrollToEndLine();
                }
            }
        }
    }

    /// <summary>
    /// ランキングセル生成
    /// </summary>
    private void ScrollInEvent( int index, Transform go )
    {
        // index stays within m_current_players because the list was initialized with its length.
        go.GetComponent<LeagueRankingCell>().Setup(m_comm, index, m_current_players[index]);
    }

    /// <summary>
    /// ランキングセル破棄
    /// </summary>
    private void ScrollOutEvent( int index, Transform go )
    {
        go.GetComponent<LeagueRankingCell>().Dispose();
    }
}
