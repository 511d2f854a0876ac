/*
 * Shows the leagues of the selected term as rows of buttons. The part holds several Frame layouts,
 * each with a fixed number of league slots. GetSelectFrame picks the first frame whose slot count
 * equals the number of current leagues. UpdateParts sorts those leagues by descending order,
 * writes them into that frame's slots, sets button visibility and hides the other frames. A click
 * on a slot passes that slot's current league id through OnClicked_Ranking, OnClicked_Reward or
 * OnClicked_ReplayLog to LeagueCommonData.
 */
using System;
using UnityEngine;

public class LeagueRankingWindowParts_League : LeagueRankingWindowParts_Base
{
    [Serializable]
    public class Frame
    {
        public enum Type
        {
            Normal,
            Legend,
        }


        [Serializable]
        private class One
        {
            /// <summary>
            /// Stays 0 until SetLeagueID; the click handlers read it when clicked, so they follow
            /// later id changes.
            /// </summary>
            public int LeagueID { get; private set; }

            [SerializeField] private UILabel m_name;
            [SerializeField] private UISprite m_ornament;
            [SerializeField] private UILeagueButton m_button_ranking;
            [SerializeField] private UILeagueButton m_button_reward;
            [SerializeField] private UILeagueButton m_button_replaylog;

            private League.Type m_type;

            public UILeagueButton ButtonRanking
            {
                get { return m_button_ranking; }
            }

            public UILeagueButton ButtonReward
            {
                get { return m_button_reward; }
            }

            public UILeagueButton ButtonReplayLog
            {
                get { return m_button_replaylog; }
            }

            public void Init( League.Type type, int index,  Action<int> event_ranking, Action<int> event_reward, Action<int> event_replaylog )
            {
                LeagueID = 0;

                m_type = type;

                // Each delegate reads LeagueID at click time instead of capturing the value it has
                // now.
                m_button_ranking.SetEventClick(delegate{ event_ranking(LeagueID); });
                m_button_reward.SetEventClick(delegate{ event_reward(LeagueID); });
                // The replay log button is optional per slot, so every use of it is null-checked.
                if(m_button_replaylog != null)
                {
                    m_button_replaylog.SetEventClick(delegate{ event_replaylog(LeagueID); });
                }
            }

            public void SetLeagueID( int league_id )
            {
                LeagueID = league_id;

                m_name.text = LeagueUtil.GetLeagueName(LeagueID);
                m_ornament.spriteName = LeagueUtil.GetLeagueBgSprite(LeagueID);
            }
        }

        [SerializeField] private GameObject m_root;
        [SerializeField] private One[] m_leagues;

        public void Init( League.Type type, Action<int> event_ranking, Action<int> event_reward, Action<int> event_replaylog )
        {
            for (int i = 0; i < m_leagues.Length; ++i)
            {
                m_leagues[i].Init(type, i, event_ranking, event_reward, event_replaylog);
            }
        }

        /// <summary>
        /// The ranking button shows for the player's own league, or when the league's table row
        /// sets btn_ranking. For example, with the player in league 3 and a slot holding league 5
        /// whose btn_ranking is false, the button is hidden. Reward and replay log buttons are
        /// enabled only for the newest term.
        /// </summary>
        public void UpdateParts( int player_league_id, bool is_newest_term )
        {
            for (int i = 0; i < m_leagues.Length; ++i)
            {
                var league_id = m_leagues[i].LeagueID;
                var data = DataTableManager.GetData<ClLeagueData>(league_id);

                bool ranking_active = player_league_id == league_id;
                bool log_active = false;
                // With no table row for the id, only the player's own league gets a ranking button
                // and the replay log stays hidden.
                if (data != null)
                {
                    ranking_active |= data.btn_ranking;
                    log_active = data.btn_log;
                }
                m_leagues[i].ButtonReward.SetEnable(is_newest_term);

                m_leagues[i].ButtonRanking.SetActive(ranking_active);
                if (m_leagues[i].ButtonReplayLog != null)
                {
                    m_leagues[i].ButtonReplayLog.SetActive(log_active);
                    m_leagues[i].ButtonReplayLog.SetEnable(is_newest_term);
                }
            }
        }

        public void SetActive( bool is_active )
        {
            m_root.gameObject.SetActive(is_active);
        }

        /// <summary>
        /// league_ids needs at least one entry per slot; UpdateParts passes the leagues whose count
        /// selected this frame.
        /// </summary>
        public void SetLeagueID( int[] league_ids )
        {
            for (int i = 0; i < m_leagues.Length; ++i)
            {
                m_leagues[i].SetLeagueID(league_ids[i]);
            }
        }

        /// <summary>
        /// Marks every slot holding the id; an id that is in no slot leaves all buttons untouched.
        /// </summary>
        public void SetActiveButtonEff_Ranking( int select_league_id )
        {
            for (int i = 0; i < m_leagues.Length; ++i)
            {
                if (m_leagues[i].LeagueID == select_league_id)
                {
                    // SelectEffは非アクティブなオブジェクトにも適応させているため、先にアクティブ状況を見るのはやめる。
                    UILeagueButton.SelectEff(m_leagues[i].ButtonRanking);
                }
            }
        }

        public void SetActiveButtonEff_Reward( int select_league_id )
        {
            for (int i = 0; i < m_leagues.Length; ++i)
            {
                if (m_leagues[i].LeagueID == select_league_id)
                {
                    UILeagueButton.SelectEff(m_leagues[i].ButtonReward);
                }
            }
        }

        public int GetLeagueCount()
        {
            return m_leagues.Length;
        }
    }


    /// <summary>
    /// One layout per league count; GetSelectFrame decides which one is used.
    /// </summary>
    [SerializeField] private Frame[] m_frames;


    //==============================
    // LeagueRankingWindowParts_Base
    //==============================
    public override void Init( LeagueCommonData comm )
    {
        base.Init(comm);

        // Every frame is wired to this part's click handlers and starts hidden until UpdateParts
        // shows the matching one.
        bool is_active = false;
        for (int i = 0; i < m_frames.Length; ++i)
        {
            m_frames[i].Init(m_comm.LeagueType, OnClicked_Ranking, OnClicked_Reward, OnClicked_ReplayLog);
            m_frames[i].SetActive(is_active);
        }
    }

    public override void UpdateParts()
    {
        // The comparator subtracts a's order from b's, so orders 1, 3, 2 come out as 3, 2, 1 and
        // slot 0 gets the highest league.
        var current_leagus = m_comm.GetCurrentLeagus;
        // 大きい順に並び替え
        Array.Sort(current_leagus, (a, b) => { return LeagueUtil.GetLeagueOrder(b) - LeagueUtil.GetLeagueOrder(a); });

        // The frame is chosen by the same league count, so when one matched, its slots line up one
        // to one with current_leagus.
        int select_frame = GetSelectFrame();
        for (int i = 0; i < m_frames.Length; ++i)
        {
            if (i == select_frame)
            {
                m_frames[i].SetLeagueID(current_leagus);
                m_frames[i].UpdateParts(m_comm.PlayerLeagueID, m_comm.IsSelectedNewestTerm);
                m_frames[i].SetActive(true);
            }
            else
            {
                m_frames[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// エヴェントを張ったボタンに、エフェクト止めを行う
    /// </summary>
    public void SetActiveButtonEff_Ranking( int league_id )
    {
        // Acts on the frame GetSelectFrame picks now, that is, the one for the current league
        // count.
        m_frames[GetSelectFrame()].SetActiveButtonEff_Ranking(league_id);
    }

    /// <summary>
    /// エヴェントを張ったボタンに、エフェクト止めを行う
    /// </summary>
    public void SetActiveButtonEff_Reward( int league_id )
    {
        m_frames[GetSelectFrame()].SetActiveButtonEff_Reward(league_id);
    }
    //==============================
    // details
    //==============================
    private int GetSelectFrame()
    {
        // Returns the first frame whose slot count equals the number of current leagues; for
        // example, 5 leagues pick the 5-slot frame. With no match it falls back to frame 0.
        var league_count = m_comm.GetCurrentLeagus.Length;
        for (int i = 0; i < m_frames.Length; ++i)
        {
            if (m_frames[i].GetLeagueCount() == league_count)
            {
                return i;
            }
        }

        // ここには来ないはずだけど、戻り値がないのはまずいから。
        return 0;
    }


    //==============================
    // event
    //==============================
    /// <summary>
    /// リーグランキングをクリック
    /// </summary>
    private void OnClicked_Ranking( int league_id )
    {
        m_comm.OpenRankingWithResetSort(league_id);
    }

    /// <summary>
    /// 報酬一覧をクリック
    /// </summary>
    private void OnClicked_Reward( int league_id )
    {
        m_comm.OpenReward(league_id);
    }

    /// <summary>
    /// リプレイログをクリック
    /// </summary>
    private void OnClicked_ReplayLog( int league_id )
    {
        m_comm.OpenReplayLog(league_id);
    }
}
